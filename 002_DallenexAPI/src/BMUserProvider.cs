/// <summary>
/// Makes every user the API creates a BMUser, so profile syncing applies.
/// </summary>
public class BMUserProvider: DallenexAPI.IUserProvider
{
    public BMUserProvider() {}

    public DallenexAPI.User CreateUser()
    {
        return new BMUser();
    }

}
