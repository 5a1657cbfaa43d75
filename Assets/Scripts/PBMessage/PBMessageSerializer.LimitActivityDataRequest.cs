/*
 * Serializes a LimitActivityDataRequest into protobuf wire format through protobuf-net's
 * ProtoWriter, as part of the PBMessageSerializer type model. The single Write method first
 * rejects any object whose runtime type is not exactly LimitActivityDataRequest. It then emits
 * field 1, cmd, as a varint, unless cmd equals CMD_ACTIVITY_GET_ALL_NOTICE_REQ, in which case that
 * field is left out entirely. The cmd value becomes its wire integer through an explicit switch
 * with one label per accepted value, and any value without a label raises an enum exception
 * through the writer. Extension data held by the object is appended last, after field 1.
 */
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class PBMessageSerializer : TypeModel {
    /// <summary>
    /// Writes obj straight into writer and returns nothing, so the caller owns writer and whatever
    /// it writes to. obj must be non-null, because calling GetType on null throws
    /// NullReferenceException before any byte is written. Being private and static, it can be
    /// called only from within PBMessageSerializer.
    /// </summary>
    private static void Write(global::com.storm.message.activity.LimitActivityDataRequest obj, ProtoWriter writer) {
        // Compares exact runtime types rather than testing assignability. An instance of any class
        // derived from LimitActivityDataRequest is rejected here even though it could be passed
        // in, because only this exact type's layout is encoded below.
        if (obj.GetType() != typeof(global::com.storm.message.activity.LimitActivityDataRequest)) {
            // ThrowUnexpectedSubtype raises an exception that names both the expected and the
            // actual type, so nothing is written for a mismatched object and execution does not
            // reach the field logic.
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::com.storm.message.activity.LimitActivityDataRequest), obj.GetType());
        }
        // The member is read once into a local, so the default test and the switch both act on
        // that single read.
        global::com.storm.message.ProtobufMessageCommand cmd = obj.cmd;
        // Field 1 is skipped only when cmd equals CMD_ACTIVITY_GET_ALL_NOTICE_REQ, so that value
        // is the one sent as an absent field. A message holding it and carrying no extension data
        // serializes to zero bytes. Every other value enters this branch, including values that no
        // label below lists.
        if (cmd != global::com.storm.message.ProtobufMessageCommand.CMD_ACTIVITY_GET_ALL_NOTICE_REQ) {
            // The header packs field number 1 and wire type Variant (0) into one byte: (1 << 3) |
            // 0 = 0x08. It must come before the value, because a reader takes the field number and
            // wire type from this byte before it decodes the varint that follows.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            // C# rejects duplicate case constants, so each accepted value has exactly one label. A
            // value added to the enum needs a matching label here, or it reaches the default
            // branch and throws at write time.
            switch (cmd) {
                // Label order has no effect on matching, because a C# switch picks the single
                // label equal to cmd wherever it sits. Sections cannot fall through, which is why
                // each one ends in break.
                case global::com.storm.message.ProtobufMessageCommand.CMD_RECHARGE_LIMIT_ITEM_ACTIVITY_DATA_REQ: {
                    // 2003 = 15 × 128 + 83, so its varint is two bytes. The low group gets the
                    // continuation bit (83 | 0x80 = 0xD3), followed by 0x0F. With the header, the
                    // whole field is 08 D3 0F, three bytes.
                    global::ProtoBuf.ProtoWriter.WriteInt32(2003, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_RECHARGE_LIMIT_ITEM_FINAL_TOP10_REQ: {
                    // 2004 differs from 2003 only in the low seven bits, giving the varint D4 0F.
                    // The second byte stays 0x0F because both values share the quotient 15 when
                    // divided by 128.
                    global::ProtoBuf.ProtoWriter.WriteInt32(2004, writer);
                    break;
                }
                // From this label on, every written value exceeds 16383 (2^14 − 1). Each therefore
                // needs three varint bytes, and the field takes four bytes including the 0x08
                // header.
                case global::com.storm.message.ProtobufMessageCommand.CMD_CONSUME_LIMIT_ITEM_ACTIVITY_DATA_REQ: {
                    // 20001 = 1 × 16384 + 28 × 128 + 33, so the varint bytes are 33 | 0x80 = 0xA1,
                    // then 28 | 0x80 = 0x9C, then 0x01: A1 9C 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(20001, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CONSUME_LIMIT_ITEM_FINAL_TOP10_REQ: {
                    // 20002 becomes A2 9C 01; only the low group rises by one relative to 20001.
                    global::ProtoBuf.ProtoWriter.WriteInt32(20002, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TASK_LIMIT_ITEM_ACTIVITY_REQ: {
                    // 21001 = 1 × 16384 + 36 × 128 + 9, so the varint is 89 A4 01. The field on
                    // the wire is 08 89 A4 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(21001, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TASK_LIMIT_ITEM_ACTIVITY_REWARD_REQ: {
                    // 21002 becomes 8A A4 01. The run 21001 to 21004 shares the upper bytes A4 01
                    // and differs only in the first byte.
                    global::ProtoBuf.ProtoWriter.WriteInt32(21002, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TASK_LIMIT_ITEM_FINAL_TOP10_REQ: {
                    // 21003 becomes 8B A4 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(21003, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TASK_LIMIT_ITEM_GM_ADD_DATA_REQ: {
                    // 21004 becomes 8C A4 01, closing the contiguous 21001–21004 run. The next
                    // label jumps to 21111.
                    global::ProtoBuf.ProtoWriter.WriteInt32(21004, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LIMIT_ITEM_REQ: {
                    // 21111 keeps the middle group 36, but its low group is 119, so the first byte
                    // is 119 | 0x80 = 0xF7 and the varint is F7 A4 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(21111, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_GM_RECHARGE_REQ: {
                    // 22222 = 1 × 16384 + 45 × 128 + 78, so it is encoded as CE AD 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(22222, writer);
                    break;
                }
                // The named labels from here to CMD_THANKS_GIVING_BOX_RANK_INFO_REQ form a gapless
                // run from 30001 to 30042, each writing the number one above the previous label.
                case global::com.storm.message.ProtobufMessageCommand.CMD_LOGIN_SIGN_IN: {
                    // 30001 = 1 × 16384 + 106 × 128 + 49, which gives the varint B1 EA 01 and the
                    // four-byte field 08 B1 EA 01. Values up to 30079 share the upper bytes EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30001, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_RESET_LOGIN_SIGN: {
                    // 30002 becomes B2 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30002, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_COST_FARM_ACTIVITY: {
                    // 30003 becomes B3 EA 01; the low group is 49 + 2 = 51 = 0x33, plus the 0x80
                    // continuation bit.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30003, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_RECHARGE_VOUCHER_ACTIVITY_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30004, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_RECHARGE_VOUCHER_GET_REWARD_REQ: {
                    // 30005 becomes B5 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30005, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ACTIVITY_END_LIMIT_ITEM_FINAL_TOP10_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30006, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TOP_DONATION_SHOP_REQ: {
                    // 30007 becomes B7 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30007, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_BUY_TOP_ITEM_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30008, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LADDER_RANK_ACTIVITY_DATA: {
                    // 30009 has low group 57 = 0x39, so its varint is B9 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30009, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LADDER_RANK_GET_REWARD_REQ: {
                    // 30010 becomes BA EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30010, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_USER_SPEND_DIAMOND_DATA: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30011, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_USER_SPEND_DIAMOND_ACTIVITY_TOP10: {
                    // 30012 becomes BC EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30012, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_REACH_TEMP_PAY: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30013, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_BATTLE_FEVER_REQ: {
                    // 30014 has low group 62 = 0x3E, so its varint is BE EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30014, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_REACH_TEMP_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30015, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LUCKY_DRAW_INFO: {
                    // 30016 has low group 64 = 0x40, so its first byte is 0xC0, giving C0 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30016, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LUCKY_DRAW_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30017, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LUCKY_DRAW_LOG_REQ: {
                    // 30018 has low group 66, so its varint is C2 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30018, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CHRISTMAS_EXCHANGE_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30019, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CHRISTMAS_EXCHANGE_REQ: {
                    // 30020 becomes C4 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30020, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_GAME_OPTIMIZE_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30021, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_GAME_OPTIMIZE_GET_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30022, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_GAME_OPTIMIZE_ACTIVATE_REWARD_REQ: {
                    // 30023 has low group 71 = 0x47, so its varint is C7 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30023, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_GAME_OPTIMIZE_SHOP_BUY_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30024, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30025, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_EXCHANGE_REQ: {
                    // 30026 becomes CA EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30026, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_ITEM_EXCHANGE_LOG_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30027, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FEELINGS_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30028, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FEELINGS_GIVE_REQ: {
                    // 30029 has low group 77 = 0x4D, so its varint is CD EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30029, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FEELINGS_GET_BACK_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30030, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FEELINGS_EXCHANGE_LOG_REQ: {
                    // 30031 becomes CF EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30031, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FEELINGS_NO_READ_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30032, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ENTHRONE_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30033, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ENTHRONE_REQ: {
                    // 30034 has low group 82 = 0x52, so its varint is D2 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30034, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ENTHRONE_PREVIEW_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30035, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ENTHRONE_RECEIVE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30036, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FEELINGS_ONE_KEY_EXCHANGE_REQ: {
                    // 30037 becomes D5 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30037, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LUCKY_BAG_RANK_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30038, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LUCKY_BAG_UNCOVER_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30039, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LUCKY_BAG_BUY_REQ: {
                    // 30040 becomes D8 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30040, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_LUCKY_BAG_OPEN_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30041, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_THANKS_GIVING_BOX_RANK_INFO_REQ: {
                    // 30042 becomes DA EA 01. It is the last named value of this run; the next
                    // labels use numeric casts.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30042, writer);
                    break;
                }
                // This label and the following ones up to 30103 are numeric casts to
                // ProtobufMessageCommand rather than named members. The switch matches on the
                // underlying integer, so a cast label accepts exactly that number whatever name,
                // if any, the enum gives it.
                case (global::com.storm.message.ProtobufMessageCommand)30043: {
                    // The written integer equals the cast in the label, so the value passes
                    // through unchanged. 30043 becomes DB EA 01, and changing one number without
                    // the other would change what goes on the wire.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30043, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30044: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30044, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30045: {
                    // 30045 has low group 93 = 0x5D, so its varint is DD EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30045, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30046: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30046, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30047: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30047, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30048: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30048, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30049: {
                    // 30049 has low group 97 = 0x61, so its varint is E1 EA 01. It is the last
                    // label before a gap.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30049, writer);
                    break;
                }
                // No label exists for 30050 through 30053, so a cmd holding any of those values
                // falls to the default branch and throws.
                case (global::com.storm.message.ProtobufMessageCommand)30054: {
                    // 30054 has low group 102 = 0x66, so its varint is E6 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30054, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30055: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30055, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30056: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30056, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30057: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30057, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30058: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30058, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30059: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30059, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30060: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30060, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30061: {
                    // 30061 has low group 109 = 0x6D, so its varint is ED EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30061, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30062: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30062, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30063: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30063, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30064: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30064, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30065: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30065, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30066: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30066, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30067: {
                    // 30067 has low group 115 = 0x73, so its varint is F3 EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30067, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30068: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30068, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30069: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30069, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30070: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30070, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30071: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30071, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30072: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30072, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30073: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30073, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30074: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30074, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30075: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30075, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30076: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30076, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30077: {
                    // 30077 has low group 125 = 0x7D, so its varint is FD EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30077, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30078: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30078, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30079: {
                    // 30079 brings the low group to its maximum, 127, so the first byte is 0xFF
                    // and the varint is FF EA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30079, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30080: {
                    // 30080 carries into the middle group: 30080 = 1 × 16384 + 107 × 128 + 0. The
                    // varint is therefore 80 EB 01 rather than continuing the EA 01 pattern.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30080, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30081: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30081, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30082: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30082, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30083: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30083, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30084: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30084, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30085: {
                    // 30085 becomes 85 EB 01, with a low group of 5.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30085, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30086: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30086, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30087: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30087, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30088: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30088, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30089: {
                    // 30089 becomes 89 EB 01. It is the last label before the next gap.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30089, writer);
                    break;
                }
                // No label exists for 30090 through 30098, so those values reach the default
                // branch and throw.
                case (global::com.storm.message.ProtobufMessageCommand)30099: {
                    // 30099 has low group 19 = 0x13, so its varint is 93 EB 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30099, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30100: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30100, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30101: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30101, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30102: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(30102, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)30103: {
                    // 30103 becomes 97 EB 01, the last cast label in the 30000 range.
                    global::ProtoBuf.ProtoWriter.WriteInt32(30103, writer);
                    break;
                }
                // A gapless run of cast labels from 31001 to 31042 follows. Each one writes the
                // same number it matches.
                case (global::com.storm.message.ProtobufMessageCommand)31001: {
                    // 31001 = 1 × 16384 + 114 × 128 + 25, so it is encoded as 99 F2 01 and the
                    // field as 08 99 F2 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(31001, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31002: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31002, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31003: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31003, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31004: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31004, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31005: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31005, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31006: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31006, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31007: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31007, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31008: {
                    // 31008 has low group 32 = 0x20, so its varint is A0 F2 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(31008, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31009: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31009, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31010: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31010, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31011: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31011, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31012: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31012, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31013: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31013, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31014: {
                    // 31014 has low group 38 = 0x26, so its varint is A6 F2 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(31014, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31015: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31015, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31016: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31016, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31017: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31017, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31018: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31018, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31019: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31019, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31020: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31020, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31021: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31021, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31022: {
                    // 31022 has low group 46 = 0x2E, so its varint is AE F2 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(31022, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31023: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31023, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31024: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31024, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31025: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31025, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31026: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31026, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31027: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31027, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31028: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31028, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31029: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31029, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31030: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31030, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31031: {
                    // 31031 has low group 55 = 0x37, so its varint is B7 F2 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(31031, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31032: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31032, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31033: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31033, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31034: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31034, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31035: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31035, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31036: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31036, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31037: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31037, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31038: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31038, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31039: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31039, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31040: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31040, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31041: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(31041, writer);
                    break;
                }
                case (global::com.storm.message.ProtobufMessageCommand)31042: {
                    // 31042 has low group 66 = 0x42, so its varint is C2 F2 01. It closes the cast
                    // run.
                    global::ProtoBuf.ProtoWriter.WriteInt32(31042, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_GAMBLE_COIN_EXCHANGE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(310043, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_HIGHEST_APPLY_INFO_REQ: {
                    // 31044 has low group 68 = 0x44, so its varint is C4 F2 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(31044, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_AIRSHIP_SIGN_REQ: {
                    // 31045 becomes C5 F2 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(31045, writer);
                    break;
                }
                // The named labels from here to CMD_SUPER_GIFT_ACTIVITY_SHARE_REWARD_DATA_REQ
                // cover the gapless range 32001 to 32014.
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_BUY_GIFT_REQ: {
                    // 32001 = 1 × 16384 + 122 × 128 + 1, so it is encoded as 81 FA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(32001, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_WEEK_TASK_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32002, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_WEEK_TASK_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32003, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_DAY_TASK_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32004, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_DAY_TASK_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32005, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_GM_ADD_RMB_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32006, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_ADVANCE_BUY_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32007, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_ADVANCE_DAY_TASK_INFO_REQ: {
                    // 32008 becomes 88 FA 01.
                    global::ProtoBuf.ProtoWriter.WriteInt32(32008, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_ADVANCE_DAY_TASK_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32009, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_DAY_FIRST_SHARE_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32010, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_DAY_FIRST_SHARE_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32011, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_DAY_FIRST_SHARE_TASK_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32012, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_DAY_FIRST_SHARE_TASK_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(32013, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_ACTIVITY_SHARE_REWARD_DATA_REQ: {
                    // 32014 becomes 8E FA 01, the end of this run.
                    global::ProtoBuf.ProtoWriter.WriteInt32(32014, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FREE_INVITE_CODE_REQ: {
                    // 33001 exceeds 32767, so the third varint byte becomes 0x02: 33001 = 2 ×
                    // 16384 + 1 × 128 + 105, giving E9 81 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(33001, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_INVITE_CODE_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(33002, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_INVITED_TASK_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(33003, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_INVITED_TASK_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(33004, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_INVITED_TICKET_EXCHANGE_SHOP_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(33005, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_INVITED_TICKET_EXCHANGE_REQ: {
                    // 33006 becomes EE 81 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(33006, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ACTIVITY_GET_ALL_NOTICE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34001, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ACTIVITY_GET_NOTICE_DETAIL_REQ: {
                    // 34002 = 2 × 16384 + 9 × 128 + 82, so it is encoded as D2 89 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34002, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ACTIVITY_GET_NOTICE_BANNER_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34003, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ACTIVITY_GET_INVITE_FRIEND_DETAIL_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34004, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ACTIVITY_INVITE_FRIENT_TO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34005, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ACTIVITY_INVITE_FRIENT_RESULT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34006, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ACTIVITY_INVITE_FRIENT_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34007, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_GET_ACTIVITY_START_TIME_REQ: {
                    // 34008 has low group 88 = 0x58, so its varint is D8 89 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34008, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ANNOUNCEMENT_GET_LIST_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34009, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ANNOUNCEMENT_GET_DETAIL_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34010, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NATIONAL_DAY_EXCHANGE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34011, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NATIONAL_DAY_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34012, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CIRCLE_EXERCISE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34013, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CIRCLE_INFO_REQ: {
                    // 34014 has low group 94 = 0x5E, so its varint is DE 89 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34014, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CIRCLE_UPLOAD_SCORE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34015, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34016, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_GIFT_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34017, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_HALLOWEEN_INFO_REQ: {
                    // 34018 has low group 98 = 0x62, so its varint is E2 89 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34018, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_HALLOWEEN_INFO_ANSWER_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34019, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_HALLOWEEN_INFO_PRIZE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34020, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_HALLOWEEN_INFO_LUCKY_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34021, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FLASH_SALE_GET_ACTIVITY_INFO_REQ: {
                    // 34022 becomes E6 89 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34022, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FLASH_SALE_RECEIVE_ACTIVITY_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34023, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FLASH_SALE_RECEIVE_DAY_GIFT_ITEM_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34024, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FLASH_SALE_BUY_DAY_GIFT_ITEM_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34025, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FLASH_SALE_RECEIVE_SUPER_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34026, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FLASH_SALE_BUY_SUPER_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34027, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FIND_TREASURE_BOX_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34028, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_OPEN_CARNIVAL_SHOP_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34029, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_COST_COUPON_SHOP_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34030, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SHOP_BUY_REQ: {
                    // 34031 has low group 111 = 0x6F, so its varint is EF 89 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34031, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FIRE_NEW_CUT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34032, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FIRE_NEW_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34033, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FIRE_NEW_SHOP_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34034, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FIRE_NEW_CHARGE_RANK_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34035, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FIRE_NEW_CHARGE_SCORE_RANK_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34036, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FIRE_NEW_GIVE_COIN_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34037, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FIRE_NEW_USE_COIN_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34038, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_GIFT_EXCHANGE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34039, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_GIFT_EXCHANGE_RECORD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34040, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_GET_ACTIVITY_INFO_DATA_REQ: {
                    // 34041 has low group 121 = 0x79, so its varint is F9 89 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34041, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_POP_GIFT_VIEWED_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34042, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_POP_NEW_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34043, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_POP_GIFT_BUY_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34044, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_POP_GIFT_GET_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34045, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_GET_GRADUATION_CLASS_LIST_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34046, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_BUY_GRADUATION_CLASS_REQ: {
                    // 34047 fills the low group to 127, so its varint is FF 89 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34047, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_GET_EXCLUSIVE_PRIVILEGE_LIST_REQ: {
                    // 34048 carries into the middle group, 2 × 16384 + 10 × 128 + 0, so its varint
                    // is 80 8A 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34048, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_BUY_EXCLUSIVE_PRIVILEGE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34049, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CLAIM_EXCLUSIVE_PRIVILEGE_FREE_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(34050, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_UPGRADE_EXCLUSIVE_PRIVILEGE_REQ: {
                    // 34051 becomes 83 8A 02, the last value in the 34000 range.
                    global::ProtoBuf.ProtoWriter.WriteInt32(34051, writer);
                    break;
                }
                // This group accepts 35001 through 35004, then 35008 and 35009. Values 35005
                // through 35007 have no label and reach the default branch.
                case global::com.storm.message.ProtobufMessageCommand.CMD_TREASURE_HUNT_AUTO_USE_DICE_REQ: {
                    // 35001 = 2 × 16384 + 17 × 128 + 57, so it is encoded as B9 91 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(35001, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TREASURE_HUNT_USE_DICE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(35002, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TREASURE_HUNT_BUY_DICE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(35003, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TREASURE_HUNT_GET_ACITIVTY_INFO_REQ: {
                    // 35004 has low group 60 = 0x3C, so its varint is BC 91 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(35004, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TREASURE_HUNT_GET_TASK_REWARD_REQ: {
                    // 35008 has low group 64 = 0x40, so its varint is C0 91 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(35008, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TREASURE_HUNT_GET_TASK_DONE_STATUS_REQ: {
                    // 35009 becomes C1 91 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(35009, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TREASURE_HUNT_EXCHANGE_ITEM_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(350010, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TREASURE_HUNT_EXCHANGE_LOG_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(350011, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TREASURE_HUNT_GET_LOTTERY_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(350012, writer);
                    break;
                }
                // The named labels from here to CMD_NEW_YEAR_GIFT_WISH_TREE_LIST_REQ cover the
                // gapless range 36001 to 36010.
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_INFO_REQ: {
                    // 36001 = 2 × 16384 + 25 × 128 + 33, so it is encoded as A1 99 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(36001, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_WISH_DONATE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(36002, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_WISH_TREE_ITEM_INFO_LIST_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(36003, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_SHOP_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(36004, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_SHOP_DETAIL_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(36005, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_SHOP_BUY_GIFT_REQ: {
                    // 36006 becomes A6 99 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(36006, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_RECHARGE_RANK_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(36007, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_SHOP_BUY_OPTION_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(36008, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_GET_SHARE_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(36009, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_NEW_YEAR_GIFT_WISH_TREE_LIST_REQ: {
                    // 36010 becomes AA 99 02, the end of this run.
                    global::ProtoBuf.ProtoWriter.WriteInt32(36010, writer);
                    break;
                }
                // The labels jump from 36010 to 40001, so any value in between, such as 37000,
                // reaches the default branch. From here to the last label, the values run without
                // gaps up to 40058.
                case global::com.storm.message.ProtobufMessageCommand.CMD_ST_PATRICK_INFO_REQ: {
                    // 40001 = 2 × 16384 + 56 × 128 + 65, so it is encoded as C1 B8 02 and the
                    // field as 08 C1 B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40001, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ST_PATRICK_EXCHANGE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40002, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_LEVEL_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40003, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_START_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40004, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_END_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40005, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_BEGINNER_REQ: {
                    // 40006 has low group 70 = 0x46, so its varint is C6 B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40006, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_EXCLUSIVE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40007, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_EXCLUSIVE_LOG_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40008, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_ASSIST_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40009, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_ASSIST_LOG_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40010, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_ACTIVITY_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40011, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_ADD_ENERGY_CHANCE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40012, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_BUY_ENERGY_CHANCE_REQ: {
                    // 40013 has low group 77 = 0x4D, so its varint is CD B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40013, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_APPLY_TO_BECOME_VIP_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40014, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_TAKE_LEVEL_UP_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40015, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_GET_CAR_LIST_HANDBOOK_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40016, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_TAKE_OUT_COMMISION_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40017, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_CRASH_TAXI_BUY_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40018, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ZOO_INFO_REQ: {
                    // 40019 has low group 83 = 0x53, so its varint is D3 B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40019, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ZOO_GET_POINTS_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40020, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_ZOO_EXCHANGE_GOODS_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40021, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40022, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_WISH_DONATE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40023, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_WISH_TREE_LIST_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40024, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_WISH_TREE_ITEM_INFO_LIST_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40025, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_SHOP_REQ: {
                    // 40026 has low group 90 = 0x5A, so its varint is DA B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40026, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_SHOP_DETAIL_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40027, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_SHOP_BUY_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40028, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_RECHARGE_RANK_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40029, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_SHOP_BUY_OPTION_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40030, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_GET_SHARE_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40031, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SUPER_NEW_YEAR_IS_OPEN_REQ: {
                    // 40032 has low group 96 = 0x60, so its varint is E0 B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40032, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TRADE24_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40033, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TRADE24_NEW_BOOKINGS_REQ: {
                    // 40034 becomes E2 B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40034, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TRADE24_BOOKINGS_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40035, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TRADE24_TOP10_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40036, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TRADE24_WISH_CLAUSE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40037, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TRADE24_PUSH_WISH_CLAUSE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40038, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TRADE24_OPEN_WISH_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40039, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_TRADE24_DONATE_AGAIN_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40040, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_DAY_7_DAY_LOGIN_INFO_REQ: {
                    // 40041 has low group 105 = 0x69, so its varint is E9 B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40041, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_DAY_7_DAY_LOGIN_GET_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40042, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_DAY_7_DAY_RECHARGE_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40043, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_DAY_7_DAY_RECHARGE_GET_REWARD_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40044, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_DAY_7_DAY_RECHARGE_BUY_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40045, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_DAY_7_DAY_RECHARGE_RANK_REQ: {
                    // 40046 becomes EE B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40046, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SNIPE_RECEIVE_SKILL_DOUBLE_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40047, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_SNIPE_RANK_LIST_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40048, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FISHING_ACTIVITY_INFO_REQ: {
                    // 40049 has low group 113 = 0x71, so its varint is F1 B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40049, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FISHING_ACTIVITY_JOIN_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40050, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FISHING_ACTIVITY_RANK_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40051, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_FISHING_ACTIVITY_LASTWEEK_RANK_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40052, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_VALENTINE_INFO_REQ: {
                    // 40053 has low group 117 = 0x75, so its varint is F5 B8 02.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40053, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_VALENTINE_GIVE_OR_RETURN_FLOWERS_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40054, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_VALENTINE_OPEN_NANDZU_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40055, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_VALENTINE_RECEIVE_GIFT_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40056, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_VALENTINE_EXCHANGE_INFO_REQ: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(40057, writer);
                    break;
                }
                case global::com.storm.message.ProtobufMessageCommand.CMD_VALENTINE_EXCHANGE_REQ: {
                    // 40058 has low group 122, so its varint is FA B8 02. Every label writes a
                    // positive number below 2^21, so each value is a plain varint of at most three
                    // bytes.
                    global::ProtoBuf.ProtoWriter.WriteInt32(40058, writer);
                    break;
                }
                // Catches every cmd that no label above matches. This includes the gaps
                // 30050–30053, 30090–30098 and 35005–35007, and any other number cast into the
                // enum.
                default: {
                    // ThrowEnumException reports the unmapped cmd through the writer. The
                    // exception propagates out of Write after the 0x08 header has already been
                    // written, and AppendExtensionData is never reached.
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, cmd);
                    // C# forbids falling out of the last switch section, so this section also ends
                    // in break.
                    break;
                }
            }
        }
        // Runs after field 1 whether or not that field was written, so extension data on obj
        // follows cmd in the output. When cmd was skipped, this call alone decides what is
        // written. AppendExtensionData takes an IExtensible, so LimitActivityDataRequest must
        // implement that interface for this call to compile.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, writer);
    }
}
