using War.GameMode;

namespace War.ClientMode
{
    /// <summary>
    /// 夺旗玩法的客户端
    /// </summary>
    public class TakeFlagClientMode : AbstractCommonClientMode
    {
        public TakeFlagClientMode(int modeConfigIndex, int modeMapIndex) : base(modeConfigIndex, modeMapIndex)
        {
        }

        protected override WarGameMode GetGameMode(WarGameMode.ModeData modeData)
        {
            return new TakeFlagGameMode(modeData);
        }
    }
}
