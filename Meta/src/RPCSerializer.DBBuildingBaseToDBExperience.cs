using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
  public sealed partial class RPCSerializer : TypeModel {
    private static void Write(global::ElnoRa.DBBuildingBase value, ProtoWriter writer) {
      // Only the exact type is accepted. A derived instance is rejected here because only the base
      // type's fields are listed below, so anything the subtype adds would otherwise be silently
      // dropped.
      if (((((object)value).GetType() != typeof(global::ElnoRa.DBBuildingBase)))) {
        TypeModel.ThrowUnexpectedSubtype(typeof(global::ElnoRa.DBBuildingBase), ((object)value).GetType());
      }
      {
        string fieldValue = value.buildingid;
        // A null or empty string is never written. On read the field is then left at whatever a
        // new instance holds, so null and "" cannot be told apart after a round trip.
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        string fieldValue = value.buildingname;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        string fieldValue = value.buildingmemo;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        int fieldValue = value.buildingtype;
        // A zero is never written, to save space. The reader leaves an absent field at the new
        // instance's value, so zero only survives a round trip if that is also the constructor's
        // value.
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
          // Int32 goes out as a plain varint. A negative value such as -1 takes 10 bytes, while 1
          // takes a single byte.
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        string fieldValue = value.modelname;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        int fieldValue = value.initlevel;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.mineral;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.power;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.costtime;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.treeid;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.poweradd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.oreadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.totlelevels;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.productivity;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.producttime;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        // Each element becomes its own length-delimited field 16, repeated once per item. An empty
        // list writes nothing at all, so it reads back as null unless the instance already has a
        // list.
        List<global::ElnoRa.DBMessageAttachment> attachments = value.messageattachment;
        if ((attachments != null)) {
          global::System.Collections.Generic.IEnumerator<global::ElnoRa.DBMessageAttachment> enumerator = attachments.GetEnumerator();
          while (enumerator.MoveNext()) {
            ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
            // The sub-item token brackets the nested message so that its length prefix is filled
            // in. StartSubItem and EndSubItem must always be paired, or the outer message is
            // corrupted.
            SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, writer);
            Write(enumerator.Current, writer);
            ProtoWriter.EndSubItem(token, writer);
          }
        }
      }
      // Fields that were read earlier but not recognised are written back last. This lets data
      // from a newer peer pass through this side unchanged.
      ProtoWriter.AppendExtensionData(value, writer);
    }
    /// <summary>
    /// Reads one template record. Absent fields keep the value of the new or passed-in instance,
    /// because the writer omits nulls, empty strings and zeros.
    /// </summary>
    private static global::ElnoRa.DBBuildingBase Read(global::ElnoRa.DBBuildingBase instance, ProtoReader reader) {
      int field;
      // A field header of 0 marks the end of the current message or sub-item and ends the loop.
      while (((field = reader.ReadFieldHeader()) > 0)) {
        switch (field) {
          case 1:
            {
              // The instance is created lazily on the first field and registered with NoteObject,
              // so reference tracking sees it before any nested read. The same step repeats in
              // every case because any field may arrive first.
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              string text = reader.ReadString();
              // A null from ReadString leaves the existing value in place, so reading into a
              // populated instance does not clear it.
              if ((text != null)) {
                instance.buildingid = text;
              }
              continue;
            }
          case 2:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              string text = reader.ReadString();
              if ((text != null)) {
                instance.buildingname = text;
              }
              continue;
            }
          case 3:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              string text = reader.ReadString();
              if ((text != null)) {
                instance.buildingmemo = text;
              }
              continue;
            }
          case 4:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.buildingtype = reader.ReadInt32();
              continue;
            }
          case 5:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              string text = reader.ReadString();
              if ((text != null)) {
                instance.modelname = text;
              }
              continue;
            }
          case 6:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.initlevel = reader.ReadInt32();
              continue;
            }
          case 7:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.mineral = reader.ReadInt32();
              continue;
            }
          case 8:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.power = reader.ReadInt32();
              continue;
            }
          case 9:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.costtime = reader.ReadInt32();
              continue;
            }
          case 10:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.treeid = reader.ReadInt32();
              continue;
            }
          case 11:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.poweradd = reader.ReadInt32();
              continue;
            }
          case 12:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.oreadd = reader.ReadInt32();
              continue;
            }
          case 13:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.totlelevels = reader.ReadInt32();
              continue;
            }
          case 14:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.productivity = reader.ReadInt32();
              continue;
            }
          case 15:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              instance.producttime = reader.ReadInt32();
              continue;
            }
          case 16:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              // The list is appended to and never cleared. Reading into an instance that already
              // has attachments merges the old and new items instead of replacing them.
              List<global::ElnoRa.DBMessageAttachment> attachments = instance.messageattachment;
              if (((attachments == null))) {
                instance.messageattachment = attachments = new List<global::ElnoRa.DBMessageAttachment>();
              }
              // Consecutive field-16 entries are drained in one pass. TryReadFieldHeader consumes
              // the next header only if its number matches, so an interleaved field returns
              // control to the outer switch. Later field-16 runs then append to the same list.
              int fieldNumber = reader.FieldNumber;
              do {
                SubItemToken token = ProtoReader.StartSubItem(reader);
                // Each attachment is read as a fresh object, because null is passed in, and then
                // added in wire order.
                global::ElnoRa.DBMessageAttachment attachment = Read(((global::ElnoRa.DBMessageAttachment)null), reader);
                ProtoReader.EndSubItem(token, reader);
                attachments.Add(attachment);
              } while (reader.TryReadFieldHeader(fieldNumber));
              continue;
            }
          default:
            {
              // Unknown field numbers are kept as extension data instead of being skipped, so the
              // Write method can emit them again.
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
              }
              reader.AppendExtensionData(instance);
              continue;
            }
        }
      }
      // A message with no fields still yields an instance, so this method never returns null.
      // Protobuf encodes an all-default object as zero bytes.
      if (((instance == null))) {
        ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingBase(), reader);
      }
      return instance;
    }
    private static void Write(global::ElnoRa.DBBuildingCore value, ProtoWriter writer) {
      // Only the exact type is accepted. A derived instance is rejected because only this type's
      // fields are written, and extra subtype fields would be lost.
      if (((((object)value).GetType() != typeof(global::ElnoRa.DBBuildingCore)))) {
        TypeModel.ThrowUnexpectedSubtype(typeof(global::ElnoRa.DBBuildingCore), ((object)value).GetType());
      }
      {
        long fieldValue = value.kid;
        // The field is written as Fixed64, always 8 bytes, even for small ids. The reader's
        // ReadInt64 accepts this wire type, so the header and the reader must change together.
        if ((fieldValue != 0L)) {
          ProtoWriter.WriteFieldHeader(1, WireType.Fixed64, writer);
          ProtoWriter.WriteInt64(fieldValue, writer);
        }
      }
      {
        string fieldValue = value.userid;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        int fieldValue = value.treeid;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        float fieldValue = value.mapx;
        // Negative zero compares equal to 0, so -0f is skipped and reads back as 0. NaN is not
        // equal to 0, so it is written and kept.
        if ((fieldValue != ((float)0))) {
          ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer);
          ProtoWriter.WriteSingle(fieldValue, writer);
        }
      }
      {
        float fieldValue = value.mapz;
        if ((fieldValue != ((float)0))) {
          ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer);
          ProtoWriter.WriteSingle(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.powerall;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.protect;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        string fieldValue = value.status;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        string fieldValue = value.productid;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        // This timestamp-like value travels as text, not as a number. Its format is whatever the
        // caller stores, and the empty string is dropped like null.
        string fieldValue = value.lasttime;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        int fieldValue = value.seconds;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        // The field number, not the position in this method, is the wire contract. mapy keeps
        // number 12 even though it sits beside mapx and mapz, which use 4 and 5. Renumbering
        // breaks every existing peer.
        float fieldValue = value.mapy;
        if ((fieldValue != ((float)0))) {
          ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer);
          ProtoWriter.WriteSingle(fieldValue, writer);
        }
      }
      {
        float fieldValue = value.mapangle;
        if ((fieldValue != ((float)0))) {
          ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, writer);
          ProtoWriter.WriteSingle(fieldValue, writer);
        }
      }
      // Unknown fields that were captured on read are re-emitted after the known ones.
      ProtoWriter.AppendExtensionData(value, writer);
    }
    /// <summary>
    /// Reads one building record field by field. Fields may arrive in any order, and a repeated
    /// field number overwrites the earlier value, so the last value wins.
    /// </summary>
    private static global::ElnoRa.DBBuildingCore Read(global::ElnoRa.DBBuildingCore instance, ProtoReader reader) {
      int field;
      while (((field = reader.ReadFieldHeader()) > 0)) {
        switch (field) {
          case 1:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              // The header carries the wire type, so the reader decodes whatever encoding the peer
              // chose for field 1 as a 64-bit value.
              instance.kid = reader.ReadInt64();
              continue;
            }
          case 2:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              string text = reader.ReadString();
              if ((text != null)) {
                instance.userid = text;
              }
              continue;
            }
          case 3:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              instance.treeid = reader.ReadInt32();
              continue;
            }
          case 4:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              // Floats are read as 4 fixed bytes, which matches Fixed32 in the writer. Values are
              // exact bit copies, with no rounding.
              instance.mapx = reader.ReadSingle();
              continue;
            }
          case 5:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              instance.mapz = reader.ReadSingle();
              continue;
            }
          case 6:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              instance.powerall = reader.ReadInt32();
              continue;
            }
          case 7:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              instance.protect = reader.ReadInt32();
              continue;
            }
          case 8:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              string text = reader.ReadString();
              if ((text != null)) {
                instance.status = text;
              }
              continue;
            }
          case 9:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              string text = reader.ReadString();
              if ((text != null)) {
                instance.productid = text;
              }
              continue;
            }
          case 10:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              string text = reader.ReadString();
              if ((text != null)) {
                instance.lasttime = text;
              }
              continue;
            }
          case 11:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              instance.seconds = reader.ReadInt32();
              continue;
            }
          case 12:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              instance.mapy = reader.ReadSingle();
              continue;
            }
          case 13:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              instance.mapangle = reader.ReadSingle();
              continue;
            }
          default:
            {
              if (((instance == null))) {
                ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
              }
              // Unrecognised numbers are kept for re-emission by the Write method.
              reader.AppendExtensionData(instance);
              continue;
            }
        }
      }
      // No fields means an all-default record. It is still materialised so that callers get an
      // object and never null.
      if (((instance == null))) {
        ProtoReader.NoteObject(instance = new global::ElnoRa.DBBuildingCore(), reader);
      }
      return instance;
    }
    private static void Write(global::ElnoRa.DBExperience value, ProtoWriter writer) {
      // Only the exact type is accepted. A derived instance would lose its extra fields, so it is
      // rejected instead of truncated.
      if (((((object)value).GetType() != typeof(global::ElnoRa.DBExperience)))) {
        TypeModel.ThrowUnexpectedSubtype(typeof(global::ElnoRa.DBExperience), ((object)value).GetType());
      }
      {
        string fieldValue = value.experienceid;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        // A level of 0 is not sent, so the receiver sees the new instance's value for levels, as
        // with every int here.
        int fieldValue = value.levels;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        string fieldValue = value.nextid;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        string fieldValue = value.treename;
        if ((fieldValue != null)) {
          if (((fieldValue != ""))) {
            ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
            ProtoWriter.WriteString(fieldValue, writer);
          }
        }
      }
      {
        int fieldValue = value.slotnum;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.experiencevalue;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.hitrateadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.dodgerateadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.attackadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.critcoefficientadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.repairadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.supplyadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.armoradd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.productadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.motility;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.armadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.experienceadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      {
        int fieldValue = value.oreadd;
        if ((fieldValue != 0)) {
          ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
          ProtoWriter.WriteInt32(fieldValue, writer);
        }
      }
      // Extension data captured on read is written after the known fields, which preserves fields
      // this side does not know.
      ProtoWriter.AppendExtensionData(value, writer);
    }
  }
