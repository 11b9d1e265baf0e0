namespace tk2dRuntime {
	/// <summary>
	/// Objects implementing this interface can be updated each time the sprite collection is rebuilt
	/// This lets them do things internally without an update().
	/// </summary>
	public interface ISpriteCollectionForceBuild {
		/// <summary>
		/// Whether this object uses the sprite collection passed in
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		
		/// <summary>
		/// ForceBuild is called after the sprite collection is rebuilt
		/// </summary>
		void ForceBuild();
	}
}
