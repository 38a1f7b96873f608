/*
 * Keeps the shared PlayerProfile singleton in step with the user's JSON, both when reading it in
 * and when writing it out.
 */
using System;
using DallenexAPI;

public class BMUser : User
{
    public BMUser() {}

    public override void PopulateFromJSON(JSONWrapper json)
    {
        base.PopulateFromJSON(json);

        // Profile fields are copied in only while logged in.
        if (DallenexClientAPI.instance.isLoggedIn)
        {
            PlayerProfile.GetInstance().PopulateFromJSON(json);
        }
    }

    public override String ConvertToJSON()
    {
        return PlayerProfile.GetInstance().ConvertToJSON();
    }
}
