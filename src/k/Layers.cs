/*
 * Names Unity layer indices and builds layer bitmasks from them: onlyIncluding sets bit 1 << index
 * for each given layer, and everythingBut returns that mask inverted.
 */
using UnityEngine;

namespace k
{
    public static class Layers 
	{
		public const int DEFAULT = 0;
		public const int TRANSPARENT_FX = 1;
		public const int IGNORE_RAYCAST = 2;
		public const int WATER = 4;
		public const int UI = 5;
		public const int PLAYER = 8;
		public const int ENEMY = 9;
		public const int AMMO = 10;
		public const int OBSTACLES = 11;
		public const int BACKGROUND = 12;
		public const int POOLED_OBJECTS = 13;
		public const int COMBAT_AREA = 14;
		
		public static int onlyIncluding( params int[] layers )
		{
			int bitmask = 0;
			for( int i = 0; i < layers.Length; i++ )
			{
				// Example: PLAYER 8 and ENEMY 9 give 256 | 512 = 768; a repeated layer changes
				// nothing, and no arguments give 0.
				bitmask |= 1 << layers[i];
			}
			
			return bitmask;
		}
		
		public static int everythingBut( params int[] layers )
		{
			return ~onlyIncluding( layers );
		}
    }
}
