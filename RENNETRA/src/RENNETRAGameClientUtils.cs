using UnityEngine;

public class RENNETRAGameClientUtils
{
	//Util1
	public static Vector3 AngleToDirection(short angle, bool inverse)
	{
		// Angles travel as radians times 10000, so 15708 becomes about 1.5708 radians, a quarter
		// turn.
		float uintAngle = 1f * angle / 10000f;
		
		Vector3 v = new Vector3 (Mathf.Cos (uintAngle), 0, Mathf.Sin (uintAngle));

		if (inverse) {
			// Inverting flips the vector to undo the mirroring in DirectionToAngle.
			return -v.normalized;
		}

		return v.normalized;
	}

	//Util2
	public static short DirectionToAngle(Vector3 direction, bool inverse)
	{
		Vector2 v = new Vector2 (direction.x, direction.z);

		if (inverse) {
			v = -v;
		}

		float a = Mathf.Atan2 (v.y, v.x);

		// Atan2 stays within ±π, so ±31416 fits in a short; the fractional part below 1/10000
		// radian is dropped.
		return (short)(a * 10000);
	}

	//Util3
	public static int[] ShortToInt(short[] a){
		int[] b = new int[a.Length];
	
		for (int i = 0; i < a.Length; i++) {
			b[i] = a[i];
		}

		return b;
	}
	

	//Util4
	public static string ToString(int[] v) {
		// Formats as "[1,2,3]"; null or empty arrays give "[]".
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
