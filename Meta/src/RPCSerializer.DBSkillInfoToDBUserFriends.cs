using ProtoBuf;
using System;
using ProtoBuf.Meta;


public sealed partial class RPCSerializer : TypeModel {
    /// <summary>
    /// Reads a DBSkillInfo message field by field until ReadFieldHeader returns 0 at the end of the
    /// message. If obj is non-null, incoming fields are merged into it, and fields absent from the
    /// stream keep their current values. If obj is null, an instance is created on the first field
    /// or at the end.
    /// </summary>
    private static ElnoRa.DBSkillInfo Read(ElnoRa.DBSkillInfo obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
          switch (field) {
            case 1: {
              // The instance is created lazily, on the first field seen. This lets a caller pass
              // an existing object to be updated in place. NoteObject registers the new object
              // with the reader before any field is filled, so reference tracking can resolve
              // back-references to it.
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBSkillInfo target = obj;
              // A field that appears more than once is simply assigned again, so the last
              // occurrence in the stream wins.
              string value = reader.ReadString();
              // A null read is not assigned, so the field keeps its previous value instead of
              // being overwritten with null.
              if (value != null) {
                target.skillid=value;
              }
              continue;
            }
            case 2: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBSkillInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.skilltypeid=value;
              }
              continue;
            }
            case 3: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBSkillInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.skillname=value;
              }
              continue;
            }
            case 4: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              // Int32 fields are assigned unconditionally, so an explicit 0 in the stream does
              // overwrite a merged value. The writer never sends 0, though, because it skips
              // default values.
              obj.studylevel = reader.ReadInt32();
              continue;
            }
            case 5: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.mineral = reader.ReadInt32();
              continue;
            }
            case 6: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.power = reader.ReadInt32();
              continue;
            }
            case 7: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.costtime = reader.ReadInt32();
              continue;
            }
            case 8: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBSkillInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.resultname=value;
              }
              continue;
            }
            case 9: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.hitrateadd = reader.ReadInt32();
              continue;
            }
            case 10: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.dodgerateadd = reader.ReadInt32();
              continue;
            }
            case 11: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.attackadd = reader.ReadInt32();
              continue;
            }
            case 12: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.critcoefficientadd = reader.ReadInt32();
              continue;
            }
            case 13: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.repairadd = reader.ReadInt32();
              continue;
            }
            case 14: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.supplyadd = reader.ReadInt32();
              continue;
            }
            case 15: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.armoradd = reader.ReadInt32();
              continue;
            }
            // Field numbers from 16 upward need two header bytes. For example, 16 with a varint
            // gives (16 << 3) | 0 = 128, which encodes as 0x80 0x01. Fields 1 to 15 fit in one
            // byte.
            case 16: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.productadd = reader.ReadInt32();
              continue;
            }
            case 17: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.motility = reader.ReadInt32();
              continue;
            }
            case 18: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.armadd = reader.ReadInt32();
              continue;
            }
            case 19: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.experienceadd = reader.ReadInt32();
              continue;
            }
            case 20: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.oreadd = reader.ReadInt32();
              continue;
            }
            case 21: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBSkillInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.unit=value;
              }
              continue;
            }
            case 22: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBSkillInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.skilltypename=value;
              }
              continue;
            }
            case 23: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBSkillInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.skilltypememo=value;
              }
              continue;
            }
            case 24: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBSkillInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.clothing=value;
              }
              continue;
            }
            case 25: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.slotcode = reader.ReadInt32();
              continue;
            }
            case 26: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBSkillInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.weaponid=value;
              }
              continue;
            }
            // Any field number not listed above is not discarded. It is stored on the object as
            // extension data so a later Write can send it back out. The object must exist first so
            // there is somewhere to keep it.
            default: {
              if (obj == null) {
                ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              reader.AppendExtensionData(obj);
              continue;
            }
          }
        }
        // An empty message, with no fields at all, still yields a fresh default instance rather
        // than null, so callers never receive null for a present message.
        if (obj == null) {
          ElnoRa.DBSkillInfo created = new ElnoRa.DBSkillInfo();
          ProtoReader.NoteObject(created, reader);
          obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes the set fields of DBUserAttackEquipment in field-number order, 1 to 10, then any
    /// preserved unknown fields. All values are Int32 varints, and zero values are left out
    /// entirely, so an all-zero object with no extension data encodes to zero bytes.
    /// </summary>
    private static void Write(ElnoRa.DBUserAttackEquipment obj, ProtoWriter writer) {
        // Only the exact declared type is accepted. A derived instance would lose its extra
        // members on the wire, so it is rejected here and the caller gets an exception instead.
        if (obj.GetType() != typeof(ElnoRa.DBUserAttackEquipment)) {
          TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.DBUserAttackEquipment), obj.GetType());
        }
        int hitrate = obj.hitrate;
        // Zero is treated as "not set" and is omitted. When a reader merges into an existing
        // object, a sender's 0 therefore leaves the receiver's old value in place rather than
        // clearing it.
        if (hitrate != 0) {
          // The header for field 1 as a varint is the single byte (1 << 3) | 0 = 8.
          ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
          ProtoWriter.WriteInt32(hitrate, writer);
        }
        int dodgerate = obj.dodgerate;
        if (dodgerate != 0) {
          ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
          ProtoWriter.WriteInt32(dodgerate, writer);
        }
        int attack = obj.attack;
        if (attack != 0) {
          ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
          ProtoWriter.WriteInt32(attack, writer);
        }
        int critcoefficient = obj.critcoefficient;
        if (critcoefficient != 0) {
          ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
          ProtoWriter.WriteInt32(critcoefficient, writer);
        }
        int repairspeed = obj.repairspeed;
        if (repairspeed != 0) {
          ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
          ProtoWriter.WriteInt32(repairspeed, writer);
        }
        int supplyspeed = obj.supplyspeed;
        if (supplyspeed != 0) {
          ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
          ProtoWriter.WriteInt32(supplyspeed, writer);
        }
        int armorall = obj.armorall;
        if (armorall != 0) {
          ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
          ProtoWriter.WriteInt32(armorall, writer);
        }
        int productspeed = obj.productspeed;
        if (productspeed != 0) {
          ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
          ProtoWriter.WriteInt32(productspeed, writer);
        }
        int motility = obj.motility;
        if (motility != 0) {
          ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
          ProtoWriter.WriteInt32(motility, writer);
        }
        int arm = obj.arm;
        if (arm != 0) {
          ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
          ProtoWriter.WriteInt32(arm, writer);
        }
        // Extension data goes last, so any unknown fields follow fields 1 to 10 in the output.
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Mirror of the Write above for DBUserAttackEquipment. It merges into obj when one is given,
    /// and otherwise creates a new instance on the first field or at the end of the message.
    /// </summary>
    private static ElnoRa.DBUserAttackEquipment Read(ElnoRa.DBUserAttackEquipment obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
          switch (field) {
            case 1: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              // Each case must use the same field number and type as Write. If Write is renumbered
              // without changing this to match, the value lands in the wrong member or ends up in
              // extension data.
              obj.hitrate = reader.ReadInt32();
              continue;
            }
            case 2: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.dodgerate = reader.ReadInt32();
              continue;
            }
            case 3: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.attack = reader.ReadInt32();
              continue;
            }
            case 4: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.critcoefficient = reader.ReadInt32();
              continue;
            }
            case 5: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.repairspeed = reader.ReadInt32();
              continue;
            }
            case 6: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.supplyspeed = reader.ReadInt32();
              continue;
            }
            case 7: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.armorall = reader.ReadInt32();
              continue;
            }
            case 8: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.productspeed = reader.ReadInt32();
              continue;
            }
            case 9: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.motility = reader.ReadInt32();
              continue;
            }
            case 10: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.arm = reader.ReadInt32();
              continue;
            }
            // Unknown field numbers are kept as extension data on the object rather than being
            // skipped.
            default: {
              if (obj == null) {
                ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              reader.AppendExtensionData(obj);
              continue;
            }
          }
        }
        // A message with no fields still returns a new default instance instead of null.
        if (obj == null) {
          ElnoRa.DBUserAttackEquipment created = new ElnoRa.DBUserAttackEquipment();
          ProtoReader.NoteObject(created, reader);
          obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes DBUserEquipmentInfo with fields 1 to 15. Strings are skipped when null or empty,
    /// numbers are skipped when zero, and preserved unknown fields are appended last.
    /// </summary>
    private static void Write(ElnoRa.DBUserEquipmentInfo obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(ElnoRa.DBUserEquipmentInfo)) {
          TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.DBUserEquipmentInfo), obj.GetType());
        }
        // String fields are written only when they are neither null nor empty. A receiver
        // therefore cannot tell an empty string from a missing one, and it keeps whatever value
        // the target object already held, such as null on a fresh instance.
        string ammocode = obj.ammocode;
        // The comparison with "" is ordinal string equality, so a string holding only whitespace
        // is still written.
        if (ammocode != null && ammocode != "") {
          ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
          ProtoWriter.WriteString(ammocode, writer);
        }
        string ammotypecode = obj.ammotypecode;
        if (ammotypecode != null && ammotypecode != "") {
          ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
          ProtoWriter.WriteString(ammotypecode, writer);
        }
        string ammoname = obj.ammoname;
        if (ammoname != null && ammoname != "") {
          ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
          ProtoWriter.WriteString(ammoname, writer);
        }
        int productspeed = obj.productspeed;
        if (productspeed != 0) {
          ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
          ProtoWriter.WriteInt32(productspeed, writer);
        }
        int killvalue = obj.killvalue;
        if (killvalue != 0) {
          ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
          ProtoWriter.WriteInt32(killvalue, writer);
        }
        int flyspeed = obj.flyspeed;
        if (flyspeed != 0) {
          ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
          ProtoWriter.WriteInt32(flyspeed, writer);
        }
        // -0.0F compares equal to 0.0F and is skipped, so the receiver sees 0. NaN compares
        // unequal to 0.0F, so NaN is always written.
        float explosionrange = obj.explosionrange;
        if (explosionrange != 0.0F) {
          // The Fixed32 wire type always uses 4 bytes for the value. The header byte is (7 << 3) |
          // 5 = 61. The reader takes it back with ReadSingle, so the field number and wire type
          // must stay paired on both sides.
          ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer);
          ProtoWriter.WriteSingle(explosionrange, writer);
        }
        string unit = obj.unit;
        if (unit != null && unit != "") {
          ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
          ProtoWriter.WriteString(unit, writer);
        }
        string ammoicon = obj.ammoicon;
        if (ammoicon != null && ammoicon != "") {
          ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
          ProtoWriter.WriteString(ammoicon, writer);
        }
        int mineral = obj.mineral;
        if (mineral != 0) {
          ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
          ProtoWriter.WriteInt32(mineral, writer);
        }
        int power = obj.power;
        if (power != 0) {
          ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
          ProtoWriter.WriteInt32(power, writer);
        }
        int costtime = obj.costtime;
        if (costtime != 0) {
          ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
          ProtoWriter.WriteInt32(costtime, writer);
        }
        int fireangle = obj.fireangle;
        if (fireangle != 0) {
          ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fireangle, writer);
        }
        int reach = obj.reach;
        if (reach != 0) {
          ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
          ProtoWriter.WriteInt32(reach, writer);
        }
        int ammonum = obj.ammonum;
        if (ammonum != 0) {
          // Field 15 is the highest number whose header still fits in one byte: (15 << 3) | 0 =
          // 120.
          ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
          ProtoWriter.WriteInt32(ammonum, writer);
        }
        // Extension data goes last, after field 15, so any preserved unknown fields keep their
        // bytes but not their original position.
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Reads DBUserEquipmentInfo, merging into obj when it is given. Fields missing from the stream
    /// keep their existing values, and an empty message returns a new default instance.
    /// </summary>
    private static ElnoRa.DBUserEquipmentInfo Read(ElnoRa.DBUserEquipmentInfo obj, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
          switch (field) {
            case 1: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBUserEquipmentInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.ammocode=value;
              }
              continue;
            }
            case 2: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBUserEquipmentInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.ammotypecode=value;
              }
              continue;
            }
            case 3: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBUserEquipmentInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.ammoname=value;
              }
              continue;
            }
            case 4: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.productspeed = reader.ReadInt32();
              continue;
            }
            case 5: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.killvalue = reader.ReadInt32();
              continue;
            }
            case 6: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.flyspeed = reader.ReadInt32();
              continue;
            }
            case 7: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              // Field 7 is read as a 4-byte float, matching the Fixed32 written by Write. Changing
              // one side alone would corrupt this field and every field after it.
              obj.explosionrange = reader.ReadSingle();
              continue;
            }
            case 8: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBUserEquipmentInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.unit=value;
              }
              continue;
            }
            case 9: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              ElnoRa.DBUserEquipmentInfo target = obj;
              string value = reader.ReadString();
              if (value != null) {
                target.ammoicon=value;
              }
              continue;
            }
            case 10: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.mineral = reader.ReadInt32();
              continue;
            }
            case 11: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.power = reader.ReadInt32();
              continue;
            }
            case 12: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.costtime = reader.ReadInt32();
              continue;
            }
            case 13: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.fireangle = reader.ReadInt32();
              continue;
            }
            case 14: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.reach = reader.ReadInt32();
              continue;
            }
            case 15: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              obj.ammonum = reader.ReadInt32();
              continue;
            }
            // Unrecognized fields are stored on the object so they survive a round trip through
            // Write.
            default: {
              if (obj == null) {
                ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
                ProtoReader.NoteObject(created, reader);
                obj = created;
              }
              reader.AppendExtensionData(obj);
              continue;
            }
          }
        }
        if (obj == null) {
          ElnoRa.DBUserEquipmentInfo created = new ElnoRa.DBUserEquipmentInfo();
          ProtoReader.NoteObject(created, reader);
          obj = created;
        }
        return obj;
    }

    /// <summary>
    /// Writes DBUserFriends. The strings in fields 1 to 4 and 7 are skipped when null or empty,
    /// fmid is skipped when 0, and msgtype is skipped when 0. Unknown fields read earlier are
    /// appended after field 7.
    /// </summary>
    private static void Write(ElnoRa.DBUserFriends obj, ProtoWriter writer) {
        if (obj.GetType() != typeof(ElnoRa.DBUserFriends)) {
          TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.DBUserFriends), obj.GetType());
        }
        string friendid = obj.friendid;
        // The receiver cannot tell an empty friendid from an absent one, because both produce no
        // bytes on the wire.
        if (friendid != null && friendid != "") {
          ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
          ProtoWriter.WriteString(friendid, writer);
        }
        string friendname = obj.friendname;
        if (friendname != null && friendname != "") {
          ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
          ProtoWriter.WriteString(friendname, writer);
        }
        string friendimg = obj.friendimg;
        if (friendimg != null && friendimg != "") {
          ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
          ProtoWriter.WriteString(friendimg, writer);
        }
        string friendmsg = obj.friendmsg;
        if (friendmsg != null && friendmsg != "") {
          ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
          ProtoWriter.WriteString(friendmsg, writer);
        }
        // fmid uses Fixed64, so every non-zero value costs 8 bytes plus the header byte (5 << 3) |
        // 1 = 41. A reader of this field must decode it as fixed 64-bit and not as a varint, or
        // the value will be misread.
        long fmid = obj.fmid;
        if (fmid != 0L) {
          ProtoWriter.WriteFieldHeader(5, WireType.Fixed64, writer);
          ProtoWriter.WriteInt64(fmid, writer);
        }
        // Int32 values go out as varints. Small positive numbers take 1 to 5 bytes, but any
        // negative value is sign-extended and takes 10 bytes. For example, -1 costs 10 bytes,
        // while 1 costs 1.
        int msgtype = obj.msgtype;
        if (msgtype != 0) {
          ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
          ProtoWriter.WriteInt32(msgtype, writer);
        }
        string treename = obj.treename;
        if (treename != null && treename != "") {
          ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
          ProtoWriter.WriteString(treename, writer);
        }
        // Unknown fields captured during an earlier read are re-emitted after all known fields.
        // This lets a message pass through this side without dropping data meant for a newer
        // schema.
        ProtoWriter.AppendExtensionData(obj, writer);
    }
}
