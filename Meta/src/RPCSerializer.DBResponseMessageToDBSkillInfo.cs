using System.Collections.Generic;
using ElnoRa;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class RPCSerializer : TypeModel
{
  /// <summary>
  /// Reads one DBResponseMessage from the reader, merging into the given instance when it is not
  /// null. Fields may arrive in any order, and a field number seen again adds to its list or
  /// replaces its scalar value.
  /// </summary>
  private static DBResponseMessage Read(DBResponseMessage message, ProtoReader reader)
  {
    int field;
    while ((field = reader.ReadFieldHeader()) > 0)
    {
      // The instance is created lazily on the first field header, so a passed-in message is reused
      // and only the first field pays for allocation. NoteObject registers it with the reader
      // before any nested item is read.
      if (message == null)
      {
        message = new DBResponseMessage();
        ProtoReader.NoteObject(message, reader);
      }
      SubItemToken token;
      int number;
      switch (field)
      {
        case 1:
          {
            string value = reader.ReadString();
            if (value != null) message.result = value;
          }
          break;
        case 2:
          {
            token = ProtoReader.StartSubItem(reader);
            // Passing the current userinfo merges the nested message into it, and the null check
            // keeps the existing value if the read returns nothing.
            DBUserInfo value = Read(message.userinfo, reader);
            ProtoReader.EndSubItem(token, reader);
            if (value != null) message.userinfo = value;
          }
          break;
        case 3:
          {
            // Repeated fields append to an existing list instead of replacing it, so a message
            // split across several chunks, or merged into an existing one, keeps the items it
            // already had.
            List<DBBuildingBase> list = message.buildingbase ?? new List<DBBuildingBase>();
            // The current field number is captured so the loop keeps reading consecutive items
            // with the same number. TryReadFieldHeader consumes the header only when it matches; a
            // different header is left for the outer loop.
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              // Each list item is read into a fresh instance (null target) so that items never
              // merge into one another, unlike single sub-messages, which merge into the existing
              // value.
              DBBuildingBase item = Read((DBBuildingBase)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 4:
          {
            token = ProtoReader.StartSubItem(reader);
            DBBuildingCore value = Read(message.setbuildinginfo, reader);
            ProtoReader.EndSubItem(token, reader);
            if (value != null) message.setbuildinginfo = value;
          }
          break;
        case 5:
          {
            List<DBAllBuilding> list = message.allbuilding ?? new List<DBAllBuilding>();
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              DBAllBuilding item = Read((DBAllBuilding)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 6:
          {
            token = ProtoReader.StartSubItem(reader);
            DBGradeTree value = Read(message.gradetree, reader);
            ProtoReader.EndSubItem(token, reader);
            if (value != null) message.gradetree = value;
          }
          break;
        case 7:
          {
            List<DBAmmoInfo> list = message.ammoinfo ?? new List<DBAmmoInfo>();
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              DBAmmoInfo item = Read((DBAmmoInfo)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 8:
          {
            List<DBSkillInfo> list = message.skillinfo ?? new List<DBSkillInfo>();
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              DBSkillInfo item = Read((DBSkillInfo)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 9:
          {
            string value = reader.ReadString();
            if (value != null) message.experienceid = value;
          }
          break;
        case 10:
          {
            string value = reader.ReadString();
            if (value != null) message.experiencename = value;
          }
          break;
        case 11:
          {
            List<string> list = message.userhaveskill ?? new List<string>();
            number = reader.FieldNumber;
            do
            {
              // Strings are added without a null check, unlike the single-string fields, which
              // keep the old value when the read yields null.
              list.Add(reader.ReadString());
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 12:
          {
            List<DBUserEquipmentInfo> list = message.equipmentinfo ?? new List<DBUserEquipmentInfo>();
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              DBUserEquipmentInfo item = Read((DBUserEquipmentInfo)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 13:
          {
            token = ProtoReader.StartSubItem(reader);
            DBUserAttackEquipment value = Read(message.userattack, reader);
            ProtoReader.EndSubItem(token, reader);
            if (value != null) message.userattack = value;
          }
          break;
        case 14:
          // Integer fields are assigned directly, so a repeated header overwrites the earlier
          // value with the last one seen.
          message.ainums = reader.ReadInt32();
          break;
        case 15:
          message.waitingtime = reader.ReadInt32();
          break;
        case 16:
          {
            List<DBExperience> list = message.experiencelist ?? new List<DBExperience>();
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              DBExperience item = Read((DBExperience)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 17:
          {
            // clothinginfo holds DBSkillInfo records, the same type as field 8, and is decoded by
            // the same reader.
            List<DBSkillInfo> list = message.clothinginfo ?? new List<DBSkillInfo>();
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              DBSkillInfo item = Read((DBSkillInfo)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 18:
          message.buyratio = reader.ReadInt32();
          break;
        case 19:
          message.baknum = reader.ReadInt32();
          break;
        case 20:
          {
            string value = reader.ReadString();
            if (value != null) message.bakstr = value;
          }
          break;
        case 21:
          message.maxplayers = reader.ReadInt32();
          break;
        case 22:
          {
            string value = reader.ReadString();
            if (value != null) message.bbsstr = value;
          }
          break;
        case 23:
          {
            List<DBUserUnit> list = message.userunit ?? new List<DBUserUnit>();
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              DBUserUnit item = Read((DBUserUnit)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 24:
          {
            List<DBUserFriends> list = message.friendlist ?? new List<DBUserFriends>();
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              DBUserFriends item = Read((DBUserFriends)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        case 25:
          {
            List<DBGradeTree> list = message.gradetreelist ?? new List<DBGradeTree>();
            number = reader.FieldNumber;
            do
            {
              token = ProtoReader.StartSubItem(reader);
              DBGradeTree item = Read((DBGradeTree)null, reader);
              ProtoReader.EndSubItem(token, reader);
              list.Add(item);
            } while (reader.TryReadFieldHeader(number));
          }
          break;
        // Field numbers not listed above are stored as extension data on the message, so they
        // survive a later write instead of being lost.
        default:
          reader.AppendExtensionData(message);
          break;
      }
    }
    // An input with no fields at all, or one ending at once, still yields a new, registered, empty
    // message and never returns null.
    if (message == null)
    {
      message = new DBResponseMessage();
      ProtoReader.NoteObject(message, reader);
    }
    return message;
  }

  /// <summary>
  /// Writes one DBSkillInfo. Strings that are null or empty and integers equal to zero are left out
  /// entirely, so a reader sees them as their defaults; a written empty string and an omitted one
  /// decode the same way.
  /// </summary>
  private static void Write(DBSkillInfo skill, ProtoWriter writer)
  {
    // Only the exact type may be written here. A derived type would lose its extra members, so it
    // is rejected with an exception instead.
    if (skill.GetType() != typeof(DBSkillInfo))
    {
      TypeModel.ThrowUnexpectedSubtype(typeof(DBSkillInfo), skill.GetType());
    }
    if (!string.IsNullOrEmpty(skill.skillid))
    {
      // Field numbers and wire types must match what the DBSkillInfo reader expects, for example 1
      // as String and 4 as Variant; changing either breaks existing data.
      ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
      ProtoWriter.WriteString(skill.skillid, writer);
    }
    if (!string.IsNullOrEmpty(skill.skilltypeid))
    {
      ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
      ProtoWriter.WriteString(skill.skilltypeid, writer);
    }
    if (!string.IsNullOrEmpty(skill.skillname))
    {
      ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
      ProtoWriter.WriteString(skill.skillname, writer);
    }
    if (skill.studylevel != 0)
    {
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      // Negative values are still written, since only zero is skipped. As a Variant Int32, a
      // negative number is sign-extended and takes ten bytes on the wire.
      ProtoWriter.WriteInt32(skill.studylevel, writer);
    }
    if (skill.mineral != 0)
    {
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.mineral, writer);
    }
    if (skill.power != 0)
    {
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.power, writer);
    }
    if (skill.costtime != 0)
    {
      ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.costtime, writer);
    }
    if (!string.IsNullOrEmpty(skill.resultname))
    {
      ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
      ProtoWriter.WriteString(skill.resultname, writer);
    }
    if (skill.hitrateadd != 0)
    {
      ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.hitrateadd, writer);
    }
    if (skill.dodgerateadd != 0)
    {
      ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.dodgerateadd, writer);
    }
    if (skill.attackadd != 0)
    {
      ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.attackadd, writer);
    }
    if (skill.critcoefficientadd != 0)
    {
      ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.critcoefficientadd, writer);
    }
    if (skill.repairadd != 0)
    {
      ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.repairadd, writer);
    }
    if (skill.supplyadd != 0)
    {
      ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.supplyadd, writer);
    }
    if (skill.armoradd != 0)
    {
      ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.armoradd, writer);
    }
    if (skill.productadd != 0)
    {
      ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.productadd, writer);
    }
    if (skill.motility != 0)
    {
      ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.motility, writer);
    }
    if (skill.armadd != 0)
    {
      ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.armadd, writer);
    }
    if (skill.experienceadd != 0)
    {
      ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.experienceadd, writer);
    }
    if (skill.oreadd != 0)
    {
      ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.oreadd, writer);
    }
    if (!string.IsNullOrEmpty(skill.unit))
    {
      ProtoWriter.WriteFieldHeader(21, WireType.String, writer);
      ProtoWriter.WriteString(skill.unit, writer);
    }
    if (!string.IsNullOrEmpty(skill.skilltypename))
    {
      ProtoWriter.WriteFieldHeader(22, WireType.String, writer);
      ProtoWriter.WriteString(skill.skilltypename, writer);
    }
    if (!string.IsNullOrEmpty(skill.skilltypememo))
    {
      ProtoWriter.WriteFieldHeader(23, WireType.String, writer);
      ProtoWriter.WriteString(skill.skilltypememo, writer);
    }
    if (!string.IsNullOrEmpty(skill.clothing))
    {
      ProtoWriter.WriteFieldHeader(24, WireType.String, writer);
      ProtoWriter.WriteString(skill.clothing, writer);
    }
    if (skill.slotcode != 0)
    {
      ProtoWriter.WriteFieldHeader(25, WireType.Variant, writer);
      ProtoWriter.WriteInt32(skill.slotcode, writer);
    }
    if (!string.IsNullOrEmpty(skill.weaponid))
    {
      ProtoWriter.WriteFieldHeader(26, WireType.String, writer);
      ProtoWriter.WriteString(skill.weaponid, writer);
    }
    // Unknown fields kept from an earlier read are written back last, after all known fields, so
    // data from a newer schema passes through unchanged.
    ProtoWriter.AppendExtensionData(skill, writer);
  }
}
