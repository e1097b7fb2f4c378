/*
 * Two data holders built from SimpleJSON nodes. Each one re-serialises the "player" object for
 * RENNETRAPlayerInfo to parse, and copies the other fields through SimpleJSON's typed accessors.
 */
using UnityEngine;
using SimpleJSON;
using RENNETRA.UI;

public class BCDXUIReferralItemData
{
    public RENNETRAPlayerInfo playerInfo;
    public int reward;
    public string date;
    public bool received;
    public int percent;

    public BCDXUIReferralItemData(JSONNode data)
    {
        // The nested player object is re-serialised to text because RENNETRAPlayerInfo parses its
        // own string.
        playerInfo = new RENNETRAPlayerInfo(data["player"].ToString(), false);
        reward = data["reward"].AsInt;
        // Kept as the raw "time" text; it is not parsed into a date.
        date = data["time"];
        received = data["received"].AsBool;
        percent = data["percent"].AsInt;
    }
}

public class BCDXUIReferrerStatusItemData
{
    public RENNETRAPlayerInfo playerInfo;
    public int remainRewards;

    public BCDXUIReferrerStatusItemData(JSONNode data)
    {
        playerInfo = new RENNETRAPlayerInfo(data["player"].ToString(), false);
        // The remaining-rewards count comes from the "reward" key.
        remainRewards = data["reward"].AsInt;
    }
}
