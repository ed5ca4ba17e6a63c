/*
 * Linearly rescales a value from one range onto another; values outside the first range
 * extrapolate past the second.
 */
using UnityEngine;

public static class ValueMapping {
	
	public static float map (float value, float leftMin, float leftMax, float rightMin, float rightMax)
	{
		float rightValue = rightMin + (value - leftMin) * (rightMax - rightMin) / (leftMax - leftMin);
		
		return rightValue;
	}
}
