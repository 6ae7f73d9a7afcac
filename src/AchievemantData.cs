/// <summary>
/// Serializable record for one achievement: its type, a success count, and its reward type and
/// amount.
/// </summary>
[System.Serializable]
public class AchievemantData
{
    public int _index;
    public string _name;
    public string _desc;
    public E.ACHIEVEMANT _achievetype;
    public int _succesCount;
    public E.REWARDTYPE _rewardType;
    public int _reward;
}
