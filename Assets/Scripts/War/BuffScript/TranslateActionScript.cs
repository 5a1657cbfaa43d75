namespace War.BuffScript
{
    /// <summary>
    /// 瞬移：传送点上等待传送的时间（传送由 TranslatePoint 完成，离开传送点时移除），表现见 TranslateBuffActor
    /// </summary>
    public class TranslateActionScript : BuffScriptLogic
    {
    }
}
