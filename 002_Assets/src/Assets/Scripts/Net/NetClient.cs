namespace Net { public class NetClient { public class MsgNode { } } }
