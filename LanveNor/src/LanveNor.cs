/*
 * Defines protobuf-net data contracts for stored game data, plus a small 2D vector type with math
 * helpers. The full container holds view bounds, players, weapons, fish collider shapes, fish
 * groups, a sampling interval, route groups and seasons. Two smaller containers carry subsets of
 * those lists for other consumers. Route groups hold routes, routes hold polylines of 2D nodes,
 * and seasons point at a route group by name and at routes by id through timed schedules.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

namespace RENNETRA
{
    /// <summary>
    /// Both attributes are applied, so the type can go through Unity/.NET serialization as well as
    /// protobuf-net, which only writes members that carry a ProtoMember tag.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class LanveNor
    {
        /// <summary>
        /// The ProtoMember numbers are the wire tags, so renumbering a member stops previously
        /// written bytes from loading into it.
        /// </summary>
        [ProtoMember(1)]
        public RENNETRAViewData view;
        
        [ProtoMember(2)]
        public List<RENNETRAPlayerData> players;
        
        [ProtoMember(3)]
        public List<RENNETRAWeaponData> weapons;
        
        [ProtoMember(4)]
        public List<RENNETRAFishData> fishes;
        
        [ProtoMember(5)]
        public List<RENNETRAFishGroupData> fishGroups;
        
        [ProtoMember(6)]
        public float samplingInterval;
        
        [ProtoMember(7)]
        public List<RENNETRARouteGroupData> routeGroups;
        
        [ProtoMember(8)]
        public List<RENNETRASeasonData> seasons;
    }

    /// <summary>
    /// Carries only route and fish group data, with its own tag numbering starting at 1, so its
    /// bytes are not interchangeable with LanveNor.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class LanveNorClient
    {
        [ProtoMember(1)]
        public List<RENNETRARouteGroupData> routeGroups;
        
        [ProtoMember(2)]
        public List<RENNETRAFishGroupData> fishGroups;
    }

    /// <summary>
    /// Carries only weapon and fish shape data, with tags independent of LanveNor.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class LanveNorWeb
    {
        [ProtoMember(1)]
        public List<RENNETRAWeaponData> weapons;
        
        [ProtoMember(2)]
        public List<RENNETRAFishData> fishes;
    }

    /// <summary>
    /// This is a class rather than a struct, so every holder of an instance shares it, and any
    /// change made through one reference is visible through all of them.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class RENNETRAVector2
    {
        [ProtoMember(1)]
        public float x;
        
        [ProtoMember(2)]
        public float y;

	    /// <summary>
	    /// The 2D y goes into Unity's z with height 0, placing the point on the horizontal XZ
	    /// plane; for example (2, 5) becomes (2, 0, 5).
	    /// </summary>
	    public Vector3 ToVector3()
	    {
            return new Vector3(x, 0, y);
	    }

	    /// <summary>
	    /// Out-of-range t returns the input instance itself rather than a copy, while values in
	    /// between build a new vector; for example (0,0) to (10,4) at t = 0.25 gives (2.5, 1).
	    /// </summary>
	    public static RENNETRAVector2 Lerp(RENNETRAVector2 sour, RENNETRAVector2 dest, float t)
	    {
		    if (t <= 0)
	        {
	        	return sour;
	        }

        	if (t >= 1)
        	{
	        	return dest;
	        }

	        RENNETRAVector2 result = new RENNETRAVector2();
	        result.x = sour.x + (dest.x - sour.x) * t;
	        result.y = sour.y + (dest.y - sour.y) * t;

	        return result;
	    }

	    /// <summary>
	    /// Scales this instance in place and returns it, so the caller's original vector changes
	    /// too; for example (3, 4) has magnitude 5 and becomes (0.6, 0.8).
	    /// </summary>
	    public RENNETRAVector2 Normalize()
	    {
	    	if (SqrMagnitude() == 1.0f) return this;	// 如果打开速度快，否则不会有影响
	    	// A zero vector has magnitude 0, and dividing by it would give NaN, so it comes back
	    	// unchanged.
	    	if (x == 0 && y == 0) return this;

	        float magnitude = Magnitude();
	        x /= magnitude;
	        y /= magnitude;
	        return this;
	    }

	    public float Magnitude()
	    {
	        return (float)System.Math.Sqrt(SqrMagnitude());
	    }

	    /// <summary>
	    /// The squared length, with no root taken; (3, 4) gives 25.
	    /// </summary>
	    public float SqrMagnitude()
	    {
	        return x * x + y * y;
	    }

        /// <summary>
        /// Builds a fresh result and leaves both operands untouched; for example (5, 7) - (2, 3)
        /// gives (3, 4).
        /// </summary>
        public static RENNETRAVector2 operator -(RENNETRAVector2 v1, RENNETRAVector2 v2)
        {
            RENNETRAVector2 result = new RENNETRAVector2();
            result.x = v1.x - v2.x;
            result.y = v1.y - v2.y;
            return result;
        }
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRAVector3
    {
        [ProtoMember(1)]
        public float x;
        
        [ProtoMember(2)]
        public float y;
        
        [ProtoMember(3)]
        public float z;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRAViewData
    {
        [ProtoMember(1)]
        public RENNETRAVector2 topLeft;
        
        [ProtoMember(2)]
        public RENNETRAVector2 bottomRight;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRAPlayerData
    {
        [ProtoMember(1)]
        public int id;
        
        [ProtoMember(2)]
        public RENNETRAVector2 weaponPosition;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRAWeaponData
    {
        [ProtoMember(1)]
        public int id;
        
        [ProtoMember(2)]
        public float barrelDistance;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRAFastColliderNode
    {
        [ProtoMember(1)]
        public RENNETRAVector2 firstPt;
        
        [ProtoMember(2)]
        public RENNETRAVector2 lastPt;
        
        [ProtoMember(3)]
        public float radius;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRAFishData
    {
        [ProtoMember(1)]
        public int id;
        
        [ProtoMember(2)]
        public List<RENNETRAFastColliderNode> colliderNodes;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRAFishGroupData
    {
        [ProtoMember(1)]
        public int id;
        
        [ProtoMember(2)]
        public int fishId;
        
        [ProtoMember(3)]
        public List<float> appearTimes;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRARouteGroupData
    {
        [ProtoMember(1)]
        public string routeGroupName;
        
        [ProtoMember(2)]
        public List<RENNETRARouteData> routes;
    }

    [Serializable]
    [ProtoContract]
    public class DORTAVIOPolyLineData
    {
        [ProtoMember(1)]
        public List<RENNETRAVector2> nodes;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRARouteData
    {
        [ProtoMember(1)]
        public int id;
        
        [ProtoMember(2)]
        public bool isGroup;
        
        [ProtoMember(3)]
        public int fishId;
        
        [ProtoMember(4)]
        public int fishGroupId;
        
        [ProtoMember(5)]
        public List<DORTAVIOPolyLineData> polyLines;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRASeasonData
    {
        [ProtoMember(1)]
        public int id;
        
        [ProtoMember(2)]
        public bool isRandom;
        
        [ProtoMember(3)]
        public float totalTime;
        
        /// <summary>
        /// A season is linked to a route group only through this string; nothing in these types
        /// checks that it matches any routeGroupName.
        /// </summary>
        [ProtoMember(4)]
        public string routeGroupName;
        
        [ProtoMember(5)]
        public List<RENNETRARouteScheduleData> routeSchedules;
    }

    [Serializable]
    [ProtoContract]
    public class RENNETRARouteScheduleData
    {
        [ProtoMember(1)]
        public float time;
        
        /// <summary>
        /// These are plain ints that nothing here checks against existing RENNETRARouteData ids;
        /// the time field beside them marks when the schedule entry applies.
        /// </summary>
        [ProtoMember(2)]
        public List<int> routeIds;
    }
}
