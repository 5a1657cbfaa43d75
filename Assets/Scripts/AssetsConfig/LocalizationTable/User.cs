/// <summary>
/// Serializable account record with user, pwd, name and ct; ToString prints user, name and ct but
/// leaves pwd out.
/// </summary>
[System.Serializable]
public class User
{
    [UnityEngine.SerializeField]
    public string user;
    [UnityEngine.SerializeField]
    public string pwd;
    [UnityEngine.SerializeField]
    public string name;
    [UnityEngine.SerializeField]
    public int ct;
    public override string ToString()
    {
        return "user=" + user + ",name=" + name + ",ct=" + ct;
    }
}
