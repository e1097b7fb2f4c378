/*
 * Static helpers that convert between shot directions and the short angle codes used on the
 * network, widen short arrays to int and format int arrays for logs.
 */
using UnityEngine;

public class RENNETRAGameClientUtils
{
	public static Vector3 AngleToDirection(short angle, bool inverse)
	{
		// For example, 15708 gives about 1.5708 rad, which is direction (0,0,1), or (0,0,-1) when
		// inverse.
		float radians = angle / 10000f;
		
		Vector3 v = new Vector3 (Mathf.Cos (radians), 0, Mathf.Sin (radians));

		if (inverse) {
			return -v.normalized;
		}

		return v.normalized;
	}

	public static short DirectionToAngle(Vector3 direction, bool inverse)
	{
		Vector2 v = new Vector2 (direction.x, direction.z);

		if (inverse) {
			v = -v;
		}

		float radians = Mathf.Atan2 (v.y, v.x);

		// Atan2 yields -π to π, so codes stay within about ±31416, inside the short range.
		return (short)(radians * 10000);
	}

	public static int[] ShortToInt(short[] values){
		int[] result = new int[values.Length];
	
		for (int i = 0; i < values.Length; i++) {
			result[i] = values[i];
		}

		return result;
	}
	

	public static string ToString(int[] v) {
		string s = "[";
		
		if(v != null && v.Length > 0)
		{
			s += v[0].ToString();
			
			for(int i = 1; i < v.Length; ++i) {
				s += "," + v[i].ToString();
			}
		}
		
		s += "]";
		
		return s;
	}

}
