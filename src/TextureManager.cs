using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The textures the server sent, by key. IsInitialized is set once they have all arrived.
	/// </summary>
	public static class TextureManager
	{
		public static bool IsInitialized { get; set; }

		public static Dictionary<string, Texture2D> MapTexture { get; } = new Dictionary<string, Texture2D>();
	}
}
