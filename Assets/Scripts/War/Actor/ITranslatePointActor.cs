namespace War.Actor
{
    /// <summary>
    /// 传送点的表现
    /// </summary>
    public interface ITranslatePointActor
    {
    }
}
