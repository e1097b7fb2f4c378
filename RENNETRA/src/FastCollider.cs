using System.Collections.Generic;
using RENNETRA;
using UnityEngine;

/// <summary>
/// A fish's hit shape: capsules (segment firstPt-lastPt widened by radius) in the fish's frame, x
/// along its heading and y across it, tested on the x/z play plane only. A prefab that sets none
/// keeps the default capsule.
/// </summary>
public class FastCollider : MonoBehaviour
{
	public List<RENNETRAFastColliderNode> nodes = new List<RENNETRAFastColliderNode>
	{
		new RENNETRAFastColliderNode { firstPt = new RENNETRAVector2 { x = -0.8f }, lastPt = new RENNETRAVector2 { x = 0.8f }, radius = 0.6f }
	};

	/// <summary>
	/// Whether the segment a-b touches a capsule; hit is the nearest point of the segment.
	/// </summary>
	public bool IsLineSegmentIntersect(Vector3 fishDir, Vector3 a, Vector3 b, out Vector3 hit)
	{
		Vector2 a2 = Flat(a), b2 = Flat(b);
		foreach (RENNETRAFastColliderNode node in nodes)
		{
			Vector2 onSegment;
			if (SegmentDistance(a2, b2, Point(node.firstPt, fishDir), Point(node.lastPt, fishDir), out onSegment) <= node.radius)
			{
				hit = new Vector3(onSegment.x, a.y, onSegment.y);
				return true;
			}
		}
		hit = Vector3.zero;
		return false;
	}

	public bool IsSphereOverlapped(Vector3 center, float radius)
	{
		Vector2 c = Flat(center);
		foreach (RENNETRAFastColliderNode node in nodes)
		{
			Vector2 p = Point(node.firstPt, transform.right), q = Point(node.lastPt, transform.right);
			if ((Closest(p, q, c) - c).magnitude <= radius + node.radius)
			{
				return true;
			}
		}
		return false;
	}

	private static Vector2 Flat(Vector3 v)
	{
		return new Vector2(v.x, v.z);
	}

	private Vector2 Point(RENNETRAVector2 local, Vector3 heading)
	{
		Vector2 h = Flat(heading).normalized;
		return Flat(transform.position) + h * local.x + new Vector2(-h.y, h.x) * local.y;
	}

	private static Vector2 Closest(Vector2 a, Vector2 b, Vector2 p)
	{
		Vector2 ab = b - a;
		float sqrLength = ab.sqrMagnitude;
		return sqrLength == 0 ? a : a + ab * Mathf.Clamp01(Vector2.Dot(p - a, ab) / sqrLength);
	}

	/// <summary>
	/// Distance between the segments a-b and p-q (0 when they cross), with the nearest point on a-b.
	/// </summary>
	private static float SegmentDistance(Vector2 a, Vector2 b, Vector2 p, Vector2 q, out Vector2 onAB)
	{
		Vector2 r = b - a, s = q - p, ap = p - a;
		float den = r.x * s.y - r.y * s.x;
		if (den != 0)
		{
			float t = (ap.x * s.y - ap.y * s.x) / den, u = (ap.x * r.y - ap.y * r.x) / den;
			if (t >= 0 && t <= 1 && u >= 0 && u <= 1)
			{
				onAB = a + r * t;
				return 0;
			}
		}
		Vector2[] candidates = { Closest(a, b, p), Closest(a, b, q), a, b };
		Vector2[] others = { p, q, Closest(p, q, a), Closest(p, q, b) };
		float best = float.MaxValue;
		onAB = a;
		for (int i = 0; i < 4; i++)
		{
			float d = (candidates[i] - others[i]).magnitude;
			if (d < best)
			{
				best = d;
				onAB = candidates[i];
			}
		}
		return best;
	}
}
