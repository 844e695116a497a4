/*
 * Converts three record types to and from the protocol-buffer wire format, each with hand-expanded
 * code on the protobuf-net low-level reader and writer. Each Write method checks the exact runtime
 * type, emits every non-default member under a fixed field number, and then appends any stored
 * extension data. Each Read method loops over incoming field headers and assigns the matching
 * member, creating the instance only when the first field or the end of input is reached. Fields
 * it does not recognize are kept as extension data on the instance, so a later Write emits them
 * again. Field numbers and wire types must match between a type's Write and Read for a round trip
 * to keep its values.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
public sealed partial class RPCSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fills a DBUserFriends from the reader's current message and returns it. If a non-null
    /// instance is passed in, incoming fields are merged into it: members present in the input are
    /// overwritten, and absent ones keep their current values. If null is passed, a new object is
    /// created on demand, so the result is never null.
    /// </summary>
    private static ElnoRa.DBUserFriends Read(ElnoRa.DBUserFriends instDBUserFriends, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        // ReadFieldHeader returns the next field number and records its wire type for the
        // following Read call. It returns zero at the end of the message or stream, which ends the
        // loop. Fields may arrive in any order, and a repeated field number simply overwrites the
        // earlier value.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // The instance is created lazily, only once a field is actually read. This
                    // same guard is repeated in every case, so the object exists no matter which
                    // field arrives first.
                    if (instDBUserFriends == null)
                    {
                        var tmpval = new ElnoRa.DBUserFriends();
                        // NoteObject registers the new object with the reader before any member is
                        // filled. This lets protobuf-net track the object that is being built
                        // while this message is read.
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserFriends = tmpval;
                    }
                    var tmp1 = instDBUserFriends;
                    // Only a non-null string replaces the member, so the member keeps its previous
                    // value whenever ReadString yields null. A present but zero-length string is
                    // still assigned.
                    var tmp2 = reader.ReadString(); if (tmp2 != null) tmp1.friendid = tmp2;
                    continue;
                case 2:
                    if (instDBUserFriends == null)
                    {
                        var tmpval = new ElnoRa.DBUserFriends();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserFriends = tmpval;
                    }
                    var tmp3 = instDBUserFriends;
                    var tmp4 = reader.ReadString(); if (tmp4 != null) tmp3.friendname = tmp4;
                    continue;
                case 3:
                    if (instDBUserFriends == null)
                    {
                        var tmpval = new ElnoRa.DBUserFriends();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserFriends = tmpval;
                    }
                    var tmp5 = instDBUserFriends;
                    var tmp6 = reader.ReadString(); if (tmp6 != null) tmp5.friendimg = tmp6;
                    continue;
                case 4:
                    if (instDBUserFriends == null)
                    {
                        var tmpval = new ElnoRa.DBUserFriends();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserFriends = tmpval;
                    }
                    var tmp7 = instDBUserFriends;
                    var tmp8 = reader.ReadString(); if (tmp8 != null) tmp7.friendmsg = tmp8;
                    continue;
                case 5:
                    if (instDBUserFriends == null)
                    {
                        var tmpval = new ElnoRa.DBUserFriends();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserFriends = tmpval;
                    }
                    // ReadInt64 decodes according to the wire type recorded by the header, and the
                    // value is assigned even when it is zero. A zero therefore overwrites the
                    // existing value, which differs from the string cases that skip null.
                    instDBUserFriends.fmid = reader.ReadInt64();
                    continue;
                case 6:
                    if (instDBUserFriends == null)
                    {
                        var tmpval = new ElnoRa.DBUserFriends();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserFriends = tmpval;
                    }
                    // msgtype is read as a 32-bit varint. A header that declares a different wire
                    // type makes the reader's typed read fail instead of guessing a value.
                    instDBUserFriends.msgtype = reader.ReadInt32();
                    continue;
                case 7:
                    if (instDBUserFriends == null)
                    {
                        var tmpval = new ElnoRa.DBUserFriends();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserFriends = tmpval;
                    }
                    var tmp9 = instDBUserFriends;
                    var tmp10 = reader.ReadString(); if (tmp10 != null) tmp9.treename = tmp10;
                    continue;
            }
            // Control reaches this point only for a field number that matched no case above,
            // because every handled case ends with continue.
            if (instDBUserFriends == null)
            {
                var tmpval = new ElnoRa.DBUserFriends();
                global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                instDBUserFriends = tmpval;
            }
            // The unread field is copied into the instance's extension store rather than dropped.
            // That store is what lets a Write for this type emit the field again unchanged.
            reader.AppendExtensionData(instDBUserFriends);
        }
        // An empty message, or one whose fields all arrived before any instance existed, still
        // yields a fresh default object here, so callers always receive a non-null result.
        if (instDBUserFriends == null)
        {
            var tmpval = new ElnoRa.DBUserFriends();
            global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
            instDBUserFriends = tmpval;
        }
        return instDBUserFriends;
    }
    /// <summary>
    /// Serializes a DBUserInfo as fields 1 to 29 in ascending order, writing each one only when it
    /// differs from its default. String members are written with the String wire type, int members
    /// with Variant, and the single bool with Variant.
    /// </summary>
    private static void Write(ElnoRa.DBUserInfo instDBUserInfo, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact DBUserInfo type is accepted, and a derived instance throws through
        // ThrowUnexpectedSubtype. The check means subclass members are never silently dropped from
        // the output.
        if (instDBUserInfo.GetType() != typeof(ElnoRa.DBUserInfo))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.DBUserInfo), instDBUserInfo.GetType());
        }
        var tmpuserid = instDBUserInfo.userid;
        // A null string and an empty string are both omitted. A reader that receives no field 1
        // therefore leaves userid at whatever the target object already holds, so "" and null
        // cannot be told apart after a round trip.
        if (tmpuserid != null && tmpuserid != "")
        {
            // The header packs the field number and wire type as (field << 3) | type. For field 1
            // with the String type, which is 2, that gives 8 + 2 = 10, a single byte 0x0A,
            // followed by the string's byte length and its UTF-8 bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpuserid, writer);
        }
        var tmpusername = instDBUserInfo.username;
        if (tmpusername != null && tmpusername != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpusername, writer);
        }
        var tmppassword = instDBUserInfo.password;
        if (tmppassword != null && tmppassword != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmppassword, writer);
        }
        var tmpisonline = instDBUserInfo.isonline;
        if (tmpisonline != null && tmpisonline != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpisonline, writer);
        }
        var tmpenergy = instDBUserInfo.energy;
        // Zero is treated as the default and is not written. With energy = 150, the header (5 <<
        // 3) | 0 = 40 is written as 0x28, then 150 as the varint bytes 0x96 0x01. With energy = 0,
        // nothing at all is written for field 5.
        if (tmpenergy != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            // WriteInt32 with the Variant wire type sign-extends negative values, so a value such
            // as -1 takes ten bytes on the wire, while small positive values take one or two.
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpenergy, writer);
        }
        var tmpenergyvalue = instDBUserInfo.energyvalue;
        if (tmpenergyvalue != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpenergyvalue, writer);
        }
        var tmporeprice = instDBUserInfo.oreprice;
        if (tmporeprice != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmporeprice, writer);
        }
        var tmppower = instDBUserInfo.power;
        if (tmppower != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmppower, writer);
        }
        var tmpexperience = instDBUserInfo.experience;
        if (tmpexperience != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpexperience, writer);
        }
        var tmpmessagenum = instDBUserInfo.messagenum;
        if (tmpmessagenum != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpmessagenum, writer);
        }
        // Fields 11 to 14 are strings again and follow the same null-or-empty skip rule as fields
        // 1 to 4.
        var tmpregisterip = instDBUserInfo.registerip;
        if (tmpregisterip != null && tmpregisterip != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpregisterip, writer);
        }
        var tmpregistertimer = instDBUserInfo.registertimer;
        if (tmpregistertimer != null && tmpregistertimer != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpregistertimer, writer);
        }
        var tmplasttime = instDBUserInfo.lasttime;
        if (tmplasttime != null && tmplasttime != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmplasttime, writer);
        }
        var tmpisstop = instDBUserInfo.isstop;
        if (tmpisstop != null && tmpisstop != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpisstop, writer);
        }
        var tmpslots = instDBUserInfo.slots;
        if (tmpslots != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpslots, writer);
        }
        var tmpdoublenum = instDBUserInfo.doublenum;
        if (tmpdoublenum != 0)
        {
            // From field 16 onward the header no longer fits in one varint byte: (16 << 3) | 0 =
            // 128 is encoded as the two bytes 0x80 0x01.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpdoublenum, writer);
        }
        var tmpnewstatus = instDBUserInfo.newstatus;
        if (tmpnewstatus != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpnewstatus, writer);
        }
        var tmpfreedate = instDBUserInfo.freedate;
        if (tmpfreedate != null && tmpfreedate != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpfreedate, writer);
        }
        var tmpisfree = instDBUserInfo.isfree;
        // The bool is written only when it is true, as a varint with the value 1. A reader that
        // sees no field 19 keeps the target's existing value, which is false on a freshly created
        // object.
        if (tmpisfree)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(tmpisfree, writer);
        }
        var tmpcoins = instDBUserInfo.coins;
        if (tmpcoins != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
            // For example, coins = 300 is written with the header (20 << 3) | 0 = 160, encoded as
            // 0xA0 0x01, followed by 300 encoded as 0xAC 0x02.
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpcoins, writer);
        }
        var tmpsinglenums = instDBUserInfo.singlenums;
        if (tmpsinglenums != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpsinglenums, writer);
        }
        var tmpbuynums = instDBUserInfo.buynums;
        if (tmpbuynums != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpbuynums, writer);
        }
        var tmpnowaitingnums = instDBUserInfo.nowaitingnums;
        if (tmpnowaitingnums != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpnowaitingnums, writer);
        }
        var tmploginins = instDBUserInfo.loginins;
        if (tmploginins != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmploginins, writer);
        }
        var tmprenames = instDBUserInfo.renames;
        if (tmprenames != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmprenames, writer);
        }
        var tmpfriendnum = instDBUserInfo.friendnum;
        if (tmpfriendnum != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpfriendnum, writer);
        }
        var tmpwaitingnum = instDBUserInfo.waitingnum;
        if (tmpwaitingnum != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpwaitingnum, writer);
        }
        var tmpunreadnum = instDBUserInfo.unreadnum;
        if (tmpunreadnum != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpunreadnum, writer);
        }
        var tmpinvisible = instDBUserInfo.invisible;
        // invisible is the only string among the high field numbers and keeps the same
        // null-or-empty skip rule.
        if (tmpinvisible != null && tmpinvisible != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpinvisible, writer);
        }
        // Extension data is appended after every known field, so fields that an earlier Read did
        // not recognize are re-emitted. Decoders accept fields in any order, so their position
        // here does not matter.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instDBUserInfo, writer);
    }
    /// <summary>
    /// Reads a DBUserInfo with the same merge-or-create contract as the DBUserFriends reader. Each
    /// of the 29 cases maps a field number to the member that the writer above emits under that
    /// number.
    /// </summary>
    private static ElnoRa.DBUserInfo Read(ElnoRa.DBUserInfo instDBUserInfo, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        // Each pass consumes exactly one field. A case that failed to call a Read method would
        // leave the field's payload unread and break the position of the following header.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    // The lazy creation guard is repeated in every case for the same reason as in
                    // the DBUserFriends reader: it ensures the instance exists whichever field
                    // arrives first.
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp1 = instDBUserInfo;
                    // A null from ReadString leaves userid untouched. When merging into an
                    // existing object, this keeps the object's prior value.
                    var tmp2 = reader.ReadString(); if (tmp2 != null) tmp1.userid = tmp2;
                    continue;
                case 2:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp3 = instDBUserInfo;
                    var tmp4 = reader.ReadString(); if (tmp4 != null) tmp3.username = tmp4;
                    continue;
                case 3:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp5 = instDBUserInfo;
                    var tmp6 = reader.ReadString(); if (tmp6 != null) tmp5.password = tmp6;
                    continue;
                case 4:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp7 = instDBUserInfo;
                    var tmp8 = reader.ReadString(); if (tmp8 != null) tmp7.isonline = tmp8;
                    continue;
                case 5:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    // Int fields are assigned directly with no null or zero filter. A zero in the
                    // input therefore replaces a non-zero value in the passed-in object, although
                    // this writer never emits zero.
                    instDBUserInfo.energy = reader.ReadInt32();
                    continue;
                case 6:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.energyvalue = reader.ReadInt32();
                    continue;
                case 7:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.oreprice = reader.ReadInt32();
                    continue;
                case 8:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.power = reader.ReadInt32();
                    continue;
                case 9:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.experience = reader.ReadInt32();
                    continue;
                case 10:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.messagenum = reader.ReadInt32();
                    continue;
                case 11:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp9 = instDBUserInfo;
                    var tmp10 = reader.ReadString(); if (tmp10 != null) tmp9.registerip = tmp10;
                    continue;
                case 12:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp11 = instDBUserInfo;
                    var tmp12 = reader.ReadString(); if (tmp12 != null) tmp11.registertimer = tmp12;
                    continue;
                case 13:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp13 = instDBUserInfo;
                    var tmp14 = reader.ReadString(); if (tmp14 != null) tmp13.lasttime = tmp14;
                    continue;
                case 14:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp15 = instDBUserInfo;
                    var tmp16 = reader.ReadString(); if (tmp16 != null) tmp15.isstop = tmp16;
                    continue;
                case 15:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.slots = reader.ReadInt32();
                    continue;
                case 16:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.doublenum = reader.ReadInt32();
                    continue;
                case 17:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.newstatus = reader.ReadInt32();
                    continue;
                case 18:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp17 = instDBUserInfo;
                    var tmp18 = reader.ReadString(); if (tmp18 != null) tmp17.freedate = tmp18;
                    continue;
                case 19:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    // ReadBoolean decodes the varint, so a value of 1 yields true. The writer only
                    // ever sends true, so false arrives here only from other encoders.
                    instDBUserInfo.isfree = reader.ReadBoolean();
                    continue;
                case 20:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.coins = reader.ReadInt32();
                    continue;
                case 21:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.singlenums = reader.ReadInt32();
                    continue;
                case 22:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.buynums = reader.ReadInt32();
                    continue;
                case 23:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.nowaitingnums = reader.ReadInt32();
                    continue;
                case 24:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.loginins = reader.ReadInt32();
                    continue;
                case 25:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.renames = reader.ReadInt32();
                    continue;
                case 26:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.friendnum = reader.ReadInt32();
                    continue;
                case 27:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.waitingnum = reader.ReadInt32();
                    continue;
                case 28:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    instDBUserInfo.unreadnum = reader.ReadInt32();
                    continue;
                case 29:
                    if (instDBUserInfo == null)
                    {
                        var tmpval = new ElnoRa.DBUserInfo();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserInfo = tmpval;
                    }
                    var tmp19 = instDBUserInfo;
                    // Field 29 is the highest number this reader maps, and any number above it
                    // goes to the extension path.
                    var tmp20 = reader.ReadString(); if (tmp20 != null) tmp19.invisible = tmp20;
                    continue;
            }
            if (instDBUserInfo == null)
            {
                var tmpval = new ElnoRa.DBUserInfo();
                global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                instDBUserInfo = tmpval;
            }
            // Unknown field numbers, for example 30 or higher, are stored on the instance instead
            // of throwing. This keeps DBUserInfo messages from a larger schema readable and
            // re-writable.
            reader.AppendExtensionData(instDBUserInfo);
        }
        // When the input has no fields, this returns a new default DBUserInfo, and a passed-in
        // instance is returned unchanged.
        if (instDBUserInfo == null)
        {
            var tmpval = new ElnoRa.DBUserInfo();
            global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
            instDBUserInfo = tmpval;
        }
        return instDBUserInfo;
    }
    /// <summary>
    /// Serializes a DBUserUnit as fields 1 to 5, using the same exact-type check and the same
    /// default-skipping rules as the DBUserInfo writer.
    /// </summary>
    private static void Write(ElnoRa.DBUserUnit instDBUserUnit, global::ProtoBuf.ProtoWriter writer)
    {
        if (instDBUserUnit.GetType() != typeof(ElnoRa.DBUserUnit))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.DBUserUnit), instDBUserUnit.GetType());
        }
        var tmpwid = instDBUserUnit.wid;
        // wid is skipped when it is 0L, and otherwise is always written in full width.
        if (tmpwid != 0L)
        {
            // The Fixed64 wire type gives the header (1 << 3) | 1 = 9 and then exactly eight
            // little-endian bytes. This costs eight bytes for any value, but negative values do
            // not expand as they would with a varint.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed64, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(tmpwid, writer);
        }
        var tmpunitcode = instDBUserUnit.unitcode;
        if (tmpunitcode != null && tmpunitcode != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpunitcode, writer);
        }
        var tmpisactive = instDBUserUnit.isactive;
        // isactive is carried as a string, not a bool, so it follows the string null-or-empty skip
        // rule rather than the true-only rule.
        if (tmpisactive != null && tmpisactive != "")
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(tmpisactive, writer);
        }
        var tmpunitnum = instDBUserUnit.unitnum;
        if (tmpunitnum != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpunitnum, writer);
        }
        var tmpunitprice = instDBUserUnit.unitprice;
        // unitprice uses the zero-skip rule, so a price of 0 is not sent. The receiving object
        // then keeps whatever unitprice it already held.
        if (tmpunitprice != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmpunitprice, writer);
        }
        // Extension data is appended last, as in the DBUserInfo writer, so unknown fields survive
        // a read-then-write cycle.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(instDBUserUnit, writer);
    }
    /// <summary>
    /// Reads a DBUserUnit, merging into the given instance or creating one. Field numbers 1 to 5
    /// mirror the writer above.
    /// </summary>
    private static ElnoRa.DBUserUnit Read(ElnoRa.DBUserUnit instDBUserUnit, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 1:
                    if (instDBUserUnit == null)
                    {
                        var tmpval = new ElnoRa.DBUserUnit();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserUnit = tmpval;
                    }
                    // ReadInt64 follows the Fixed64 wire type recorded in the header, so it reads
                    // the eight bytes the writer emitted. A zero read here still overwrites the
                    // existing wid.
                    instDBUserUnit.wid = reader.ReadInt64();
                    continue;
                case 2:
                    if (instDBUserUnit == null)
                    {
                        var tmpval = new ElnoRa.DBUserUnit();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserUnit = tmpval;
                    }
                    var tmp1 = instDBUserUnit;
                    var tmp2 = reader.ReadString(); if (tmp2 != null) tmp1.unitcode = tmp2;
                    continue;
                case 3:
                    if (instDBUserUnit == null)
                    {
                        var tmpval = new ElnoRa.DBUserUnit();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserUnit = tmpval;
                    }
                    var tmp3 = instDBUserUnit;
                    // A null result from ReadString leaves isactive as it was, as with every
                    // string member here.
                    var tmp4 = reader.ReadString(); if (tmp4 != null) tmp3.isactive = tmp4;
                    continue;
                case 4:
                    if (instDBUserUnit == null)
                    {
                        var tmpval = new ElnoRa.DBUserUnit();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserUnit = tmpval;
                    }
                    instDBUserUnit.unitnum = reader.ReadInt32();
                    continue;
                case 5:
                    if (instDBUserUnit == null)
                    {
                        var tmpval = new ElnoRa.DBUserUnit();
                        global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                        instDBUserUnit = tmpval;
                    }
                    // unitprice is read as a 32-bit varint, so a negative price arrives as the
                    // ten-byte sign-extended form and decodes back to the same int.
                    instDBUserUnit.unitprice = reader.ReadInt32();
                    continue;
            }
            if (instDBUserUnit == null)
            {
                var tmpval = new ElnoRa.DBUserUnit();
                global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
                instDBUserUnit = tmpval;
            }
            // Field numbers above 5 are kept as extension data on the instance instead of being
            // discarded.
            reader.AppendExtensionData(instDBUserUnit);
        }
        // A message with no fields still produces a non-null default DBUserUnit, so callers never
        // need a null check on the result.
        if (instDBUserUnit == null)
        {
            var tmpval = new ElnoRa.DBUserUnit();
            global::ProtoBuf.ProtoReader.NoteObject(tmpval, reader);
            instDBUserUnit = tmpval;
        }
        return instDBUserUnit;
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
