using System;
using System.Collections.Generic;
using ElnoRa;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class RPCSerializer : TypeModel
{
    /// <summary>
    /// Reads one RPCMessage field by field until the field header is 0 (end of this message or
    /// stream); a null value is created lazily on first use, so an empty message still yields a
    /// fresh instance rather than null.
    /// </summary>
    private static RPCMessage Read(RPCMessage value, ProtoReader source)
    {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            if (num != 1) {
            } else {
                if (value == null) {
                    RPCMessage value1 = new RPCMessage();
                    // NoteObject registers the new instance with the reader before its fields are
                    // filled, so reference tracking in protobuf-net can resolve the object while
                    // it is still being built.
                    ProtoReader.NoteObject(value1, source);
                    value = value1;
                }
                RPCMessage rPCMessage = value;
                string str = source.ReadString();
                // A null string leaves the existing field untouched, so merging into an existing
                // message keeps its previous value.
                if (str != null) {
                    rPCMessage.source = str;
                } else {
                }
                continue;
            }
            if (num != 2) {
            } else {
                if (value == null) {
                    RPCMessage value2 = new RPCMessage();
                    ProtoReader.NoteObject(value2, source);
                    value = value2;
                }
                value.targetLen = source.ReadInt32();
                continue;
            }
            if (num != 3) {
            } else {
                if (value == null) {
                    RPCMessage value3 = new RPCMessage();
                    ProtoReader.NoteObject(value3, source);
                    value = value3;
                }
                // Incoming entries are appended to any targets list already present, so
                // deserializing into an existing message merges lists instead of replacing them.
                List<string> strs = value.targets;
                if (strs == null) {
                    strs = new List<string>();
                    value.targets = strs;
                }
                // Repeated field 3 may appear as consecutive entries with the same header;
                // TryReadFieldHeader consumes each following header only if it matches, so the
                // loop reads the whole run without going back to the outer switch.
                int fieldNumber = source.FieldNumber;
                do {
                    strs.Add(source.ReadString());
                } while (source.TryReadFieldHeader(fieldNumber));
                continue;
            }
            if (num != 4) {
            } else {
                if (value == null) {
                    RPCMessage value4 = new RPCMessage();
                    ProtoReader.NoteObject(value4, source);
                    value = value4;
                }
                RPCMessage rPCMessage1 = value;
                string str1 = source.ReadString();
                if (str1 != null) {
                    rPCMessage1.funcname = str1;
                } else {
                }
                continue;
            }
            if (num != 5) {
            } else {
                if (value == null) {
                    RPCMessage value5 = new RPCMessage();
                    ProtoReader.NoteObject(value5, source);
                    value = value5;
                }
                value.rpcmode = source.ReadInt32();
                continue;
            }
            if (num != 6) {
            } else {
                if (value == null) {
                    RPCMessage value6 = new RPCMessage();
                    ProtoReader.NoteObject(value6, source);
                    value = value6;
                }
                RPCMessage rPCMessage2 = value;
                string str2 = source.ReadString();
                if (str2 != null) {
                    rPCMessage2.type = str2;
                } else {
                }
                continue;
            }
            if (num != 7) {
            } else {
                if (value == null) {
                    RPCMessage value7 = new RPCMessage();
                    ProtoReader.NoteObject(value7, source);
                    value = value7;
                }
                value.id = source.ReadInt32();
                continue;
            }
            if (num != 8) {
            } else {
                if (value == null) {
                    RPCMessage value8 = new RPCMessage();
                    ProtoReader.NoteObject(value8, source);
                    value = value8;
                }
                RPCMessage rPCMessage3 = value;
                string str3 = source.ReadString();
                if (str3 != null) {
                    rPCMessage3.owner = str3;
                } else {
                }
                continue;
            }
            if (num != 9) {
            } else {
                if (value == null) {
                    RPCMessage value9 = new RPCMessage();
                    ProtoReader.NoteObject(value9, source);
                    value = value9;
                }
                RPCMessage rPCMessage4 = value;
                // AppendBytes appends the incoming bytes to the current param array, so when field
                // 9 appears more than once the results are concatenated.
                byte[] numArray = ProtoReader.AppendBytes(value.param, source);
                if (numArray != null) {
                    rPCMessage4.param = numArray;
                } else {
                }
                continue;
            }
            if (num != 10) {
            } else {
                if (value == null) {
                    RPCMessage value10 = new RPCMessage();
                    ProtoReader.NoteObject(value10, source);
                    value = value10;
                }
                value.fromid = source.ReadInt32();
                continue;
            }
            if (num != 11) {
            } else {
                if (value == null) {
                    RPCMessage value11 = new RPCMessage();
                    ProtoReader.NoteObject(value11, source);
                    value = value11;
                }
                value.toid = source.ReadInt32();
                continue;
            }
            if (num != 12) {
            } else {
                if (value == null) {
                    RPCMessage value12 = new RPCMessage();
                    ProtoReader.NoteObject(value12, source);
                    value = value12;
                }
                value.ping = source.ReadInt64();
                continue;
            }
            // Any field number outside 1 to 12 is kept as extension data on the message instead of
            // being dropped, so it survives a read and re-write.
            if (value == null) {
                RPCMessage value13 = new RPCMessage();
                ProtoReader.NoteObject(value13, source);
                value = value13;
            }
            source.AppendExtensionData(value);
        }
        // An input with no fields at all still returns a new, registered RPCMessage, never null.
        if (value == null) {
            RPCMessage value14 = new RPCMessage();
            ProtoReader.NoteObject(value14, source);
            value = value14;
        }
        return value;
    }

    /// <summary>
    /// The key of a type is its index in knownTypes, or -1 when the type is not listed; Serialize
    /// and Deserialize switch on that same index, so the array order and the case numbers must stay
    /// in step.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        return Array.IndexOf(knownTypes, type);
    }
    
    /// <summary>
    /// Case n must write the type at knownTypes[n]; a wrong pairing causes an invalid cast at run
    /// time. An unknown key writes nothing and returns silently.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        switch (key) {
            case 0: {
                Write((BatchInfo)value, dest);
                return;
            }
            case 1: {
                Write((DBAllBuilding)value, dest);
                return;
            }
            case 2: {
                Write((DBAmmoInfo)value, dest);
                return;
            }
            case 3: {
                Write((DBBuildingBase)value, dest);
                return;
            }
            case 4: {
                Write((DBBuildingCore)value, dest);
                return;
            }
            case 5: {
                Write((DBExperience)value, dest);
                return;
            }
            case 6: {
                Write((DBGradeTree)value, dest);
                return;
            }
            case 7: {
                Write((DBMessageAttachment)value, dest);
                return;
            }
            case 8: {
                Write((DBResponseMessage)value, dest);
                return;
            }
            case 9: {
                Write((DBSkillInfo)value, dest);
                return;
            }
            case 10: {
                Write((DBUserAttackEquipment)value, dest);
                return;
            }
            case 11: {
                Write((DBUserEquipmentInfo)value, dest);
                return;
            }
            case 12: {
                Write((DBUserFriends)value, dest);
                return;
            }
            case 13: {
                Write((DBUserInfo)value, dest);
                return;
            }
            case 14: {
                Write((DBUserUnit)value, dest);
                return;
            }
            case 15: {
                Write((RequestMessage)value, dest);
                return;
            }
            case 16: {
                Write((ResponseMessage)value, dest);
                return;
            }
            case 17: {
                Write((Room)value, dest);
                return;
            }
            case 18: {
                Write((RoomList)value, dest);
                return;
            }
            case 19: {
                Write((RPCMessage)value, dest);
                return;
            }
            default: {
                return;
            }
        }
    }
    
    /// <summary>
    /// Case n must read the type at knownTypes[n]. An unknown key returns null instead of throwing,
    /// so callers see null for unsupported types.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        switch (key) {
            case 0: {
                return Read((BatchInfo)value, source);
            }
            case 1: {
                return Read((DBAllBuilding)value, source);
            }
            case 2: {
                return Read((DBAmmoInfo)value, source);
            }
            case 3: {
                return Read((DBBuildingBase)value, source);
            }
            case 4: {
                return Read((DBBuildingCore)value, source);
            }
            case 5: {
                return Read((DBExperience)value, source);
            }
            case 6: {
                return Read((DBGradeTree)value, source);
            }
            case 7: {
                return Read((DBMessageAttachment)value, source);
            }
            case 8: {
                return Read((DBResponseMessage)value, source);
            }
            case 9: {
                return Read((DBSkillInfo)value, source);
            }
            case 10: {
                return Read((DBUserAttackEquipment)value, source);
            }
            case 11: {
                return Read((DBUserEquipmentInfo)value, source);
            }
            case 12: {
                return Read((DBUserFriends)value, source);
            }
            case 13: {
                return Read((DBUserInfo)value, source);
            }
            case 14: {
                return Read((DBUserUnit)value, source);
            }
            case 15: {
                return Read((RequestMessage)value, source);
            }
            case 16: {
                return Read((ResponseMessage)value, source);
            }
            case 17: {
                return Read((Room)value, source);
            }
            case 18: {
                return Read((RoomList)value, source);
            }
            case 19: {
                return Read((RPCMessage)value, source);
            }
            default: {
                return null;
            }
        }
    }
    
    /// <summary>
    /// The order defines the numeric keys: BatchInfo is 0 and RPCMessage is 19. Reordering,
    /// inserting or removing a type shifts every later key and breaks both switches.
    /// </summary>
    private static readonly System.Type[] knownTypes;

    static RPCSerializer()
    {
        // Adding a type means appending it here and adding matching cases with the new index to
        // both Serialize and Deserialize.
        RPCSerializer.knownTypes = new System.Type[] { typeof(BatchInfo), typeof(DBAllBuilding), typeof(DBAmmoInfo), typeof(DBBuildingBase), typeof(DBBuildingCore), typeof(DBExperience), typeof(DBGradeTree), typeof(DBMessageAttachment), typeof(DBResponseMessage), typeof(DBSkillInfo), typeof(DBUserAttackEquipment), typeof(DBUserEquipmentInfo), typeof(DBUserFriends), typeof(DBUserInfo), typeof(DBUserUnit), typeof(RequestMessage), typeof(ResponseMessage), typeof(Room), typeof(RoomList), typeof(RPCMessage) };
    }
}
