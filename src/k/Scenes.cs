/*
 * Names the three scenes and computes the build index that follows the loaded one, wrapping from
 * the last back to zero.
 */
using UnityEngine;

namespace k
{
    public static class Scenes 
	{
		public const string SCENE___SPLASH = "Scene - Splash";
		public const string SCENE___MENU = "Scene - Menu";
		public const string SCENE___SPACE = "Scene - Space";
		public const int TOTAL_SCENES = 3;
		
		public static int nextSceneIndex()
		{
			// With TOTAL_SCENES 3, loaded index 0 gives 1, 1 gives 2, and 2 gives 0.
			return UnityEngine.Application.loadedLevel + 1 == Scenes.TOTAL_SCENES ? 0 : UnityEngine.Application.loadedLevel + 1;
		}
    }
}
