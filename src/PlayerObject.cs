/// <summary>
/// Holds one player's name, money, avatar, seat position and user id. InitData sets every field
/// except the position, which POSITION sets on its own, and the name and avatar are read-only after
/// InitData.
/// </summary>
public class PlayerObject
{
    string username;
    long money;
    string avatar;
    int pos;
    long userId;

    public void InitData(string uname, long money, string avatar, long userId)
    {
        this.username = uname;
        this.money = money;
        this.avatar = avatar;
        this.userId = userId;
    }

    public string UNAME { get { return username; } }

    public long MONEY { get { return money; } set { money = value; } }

    public string AVATAR { get { return avatar; } }

    public int POSITION { get { return pos; } set { pos = value; } }

    public long UID { get { return userId; } set { userId = value; } }
}
