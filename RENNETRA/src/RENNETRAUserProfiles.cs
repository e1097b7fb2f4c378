/*
 * Keeps the list of stored sign-in profiles and which auth method is active, and saves both as a
 * single JSON string in user data.
 */
using System.Collections.Generic;
using SimpleJSON;

public class RENNETRAUserProfiles
{
    public List<RENNETRAUserProfile> profiles;
    public RENNETRAUserAuthMethod activeAuthMethod;

    public RENNETRAUserProfiles()
    {
        activeAuthMethod = RENNETRAUserAuthMethod.None;
        profiles = new List<RENNETRAUserProfile>();
    }

    public void Decode(string data)
    {
        var jsonData = SimpleJSON.JSON.Parse(data);
        // A null parse result returns early, leaving the current method and list unchanged.
        if (jsonData == null)
        {
            return;
        }
        
        activeAuthMethod = (RENNETRAUserAuthMethod)jsonData["activeAuthMethod"].AsInt;
        
        // The list is cleared only after a successful parse, so decoding replaces the profiles
        // rather than adding to them.
        profiles.Clear();
        var profilesArray = jsonData["profiles"].AsArray;
        foreach (JSONNode item in profilesArray)
        {
            profiles.Add(new RENNETRAUserProfile(item));
        }
    }

    public JSONNode Encode()
    {
        JSONClass data = new JSONClass();
        data["activeAuthMethod"].AsInt = (int)activeAuthMethod;
        
        var profilesArray = new JSONArray();
        foreach(RENNETRAUserProfile profile in profiles)
        {
            profilesArray.Add(profile.Encode());
        }
        data["profiles"] = profilesArray;
        
        return data;
    }
    
    /// <summary>
    /// Removes only the first profile with the method; the break also keeps the loop from
    /// continuing over a list it has just changed.
    /// </summary>
    public void RemoveProfile(RENNETRAUserAuthMethod authMethod)
    {
        foreach (RENNETRAUserProfile profile in profiles)
        {
            if (profile.authMethod == authMethod)
            {
                profiles.Remove(profile);
                break;
            }
        }
    }
    
    /// <summary>
    /// Replaces any profile with the same method and makes the new one active, so repeated logins
    /// keep a single entry per method.
    /// </summary>
    public void ActiveProfile(RENNETRAUserProfile newProfile)
    {
        RemoveProfile(newProfile.authMethod);
        profiles.Add(newProfile);
        activeAuthMethod = newProfile.authMethod;
    }

    public void Save()
    {
        // Writes the whole list and flushes it with ForceSave on every call.
        RENNETRAUserData.instance.UserProfiles = Encode().ToString();
        RENNETRAUserData.instance.ForceSave();
    }
}
