using System.Collections.Generic;
using System.IO;
using ElnoRa;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The protocol messages (ElnoRa) written and read back by their precompiled serializer (Meta),
// as SocketClient and NetworkHelper use it: Serialize(stream, obj) and Deserialize(stream, obj, type).
public class ProtocolTests
{
    /// <summary>
    /// Writes the value to a fresh stream, rewinds it and reads it back into no existing object, so
    /// every field a test checks comes from the bytes alone.
    /// </summary>
    static T RoundTrip<T>(T value) where T : class
    {
        RPCSerializer serializer = new RPCSerializer();
        MemoryStream stream = new MemoryStream();
        serializer.Serialize(stream, value);
        // Without the rewind, Deserialize would start reading at the end of what was just written.
        stream.Position = 0;
        // If the serializer hands back another type, `as` turns it into null and the test fails on
        // the first field it reads.
        return serializer.Deserialize(stream, null, typeof(T)) as T;
    }

    [Fact]
    public void DBResponseMessageKeepsNestedMessagesListsAndStrings()
    {
        DBResponseMessage msg = new DBResponseMessage();
        msg.result = "OK";
        msg.bakstr = "note";
        msg.baknum = 3;
        msg.userinfo = new DBUserInfo();
        msg.userinfo.userid = "guid-1";
        msg.userinfo.username = "bob";
        msg.userinfo.coins = 42;
        msg.userinfo.energy = 1000;
        DBBuildingBase building = new DBBuildingBase();
        building.buildingid = "1";
        building.buildingname = "HQ";
        building.productivity = 11;
        DBMessageAttachment attachment = new DBMessageAttachment();
        attachment.attachment = "Ore"; attachment.attachmentnum = 7;
        building.messageattachment.Add(attachment);
        msg.buildingbase.Add(building);
        // A second building with only its name set checks that list order survives and that fields
        // left at their defaults do not break the read.
        msg.buildingbase.Add(new DBBuildingBase { buildingname = "Refinery" });
        msg.userhaveskill.Add("ESA");
        msg.userhaveskill.Add("CA");

        DBResponseMessage back = RoundTrip(msg);

        Assert.Equal("OK", back.result);
        Assert.Equal("note", back.bakstr);
        Assert.Equal(3, back.baknum);
        Assert.Equal("guid-1", back.userinfo.userid);
        Assert.Equal("bob", back.userinfo.username);
        Assert.Equal(42, back.userinfo.coins);
        Assert.Equal(1000, back.userinfo.energy);
        Assert.Equal(new[] { "HQ", "Refinery" }, back.buildingbase.ConvertAll(b => b.buildingname));
        Assert.Equal(11, back.buildingbase[0].productivity);
        Assert.Single(back.buildingbase[0].messageattachment);
        Assert.Equal(7, back.buildingbase[0].messageattachment[0].attachmentnum);
        Assert.Equal(new List<string> { "ESA", "CA" }, back.userhaveskill);
    }

    [Fact]
    public void RequestAndRelayMessagesKeepTheirFields()
    {
        RequestMessage req = new RequestMessage();
        req.guid = "guid-1";
        req.user = "bob";
        // 1234567890123 is above int.MaxValue (2147483647), so it only comes back intact if all 64
        // bits of the long are written.
        req.kid = 1234567890123L;
        req.x = 1.5f;
        req.levels = 2;
        req.batchinfo.Add(new BatchInfo { requestcode = "5", number = 9 });
        RequestMessage reqBack = RoundTrip(req);
        Assert.Equal("guid-1", reqBack.guid);
        Assert.Equal("bob", reqBack.user);
        Assert.Equal(1234567890123L, reqBack.kid);
        Assert.Equal(1.5f, reqBack.x);
        Assert.Equal(2, reqBack.levels);
        Assert.Equal(9, reqBack.batchinfo[0].number);

        RPCMessage rpc = new RPCMessage();
        rpc.source = "host";
        rpc.type = "I";
        rpc.funcname = "Fire";
        rpc.targets.Add("a");
        rpc.targets.Add("b");
        RPCMessage rpcBack = RoundTrip(rpc);
        Assert.Equal(new List<string> { "a", "b" }, rpcBack.targets);
        Assert.Equal("Fire", rpcBack.funcname);
        Assert.Equal("I", rpcBack.type);
    }
}
