public sealed partial class RPCSerializer : global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes a BatchInfo as protocol-buffer fields 1 (requestcode) and 2 (number); a field holding
    /// its default value is left out, so a reader cannot tell "absent" from "default".
    /// </summary>
    private static void Write(global::ElnoRa.BatchInfo obj, global::ProtoBuf.ProtoWriter dest) {
        // Only the exact type is accepted: a derived type would carry members this writer never
        // emits, so it fails here instead of being silently truncated.
        if (((object)obj).GetType() != typeof(global::ElnoRa.BatchInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ElnoRa.BatchInfo), ((object)obj).GetType());
        string tmp0 = obj.requestcode;
        // A null string and an empty string both produce no field, and either one reads back as
        // whatever the new object's initial value is.
        if(tmp0 == null) {
        } else if(tmp0 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp0, dest);
        }
        // Zero is skipped; a negative int is still written as a varint, which on the wire takes
        // ten bytes because Int32 is sign-extended.
        int tmp1 = obj.number;
        if(tmp1 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp1, dest);
        }
        // Fields that came in unrecognised on a previous read are written back after the known
        // ones, so data from a newer schema survives a round trip.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Reads fields until the header reader returns zero or less (end of the message); obj may come
    /// in null and is then created on the first field seen.
    /// </summary>
    private static global::ElnoRa.BatchInfo Read(global::ElnoRa.BatchInfo obj, global::ProtoBuf.ProtoReader source) {
        int num;
        // Field order on the wire is not assumed; each header selects its case, and a repeated
        // field number simply overwrites the earlier value (last one wins).
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1:
                {
                    // The object is created lazily and registered with NoteObject before any value
                    // is set, which keeps the reader's object bookkeeping consistent if it tracks
                    // references.
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.BatchInfo(), source);
                    string tmp0 = source.ReadString();
                    // A null from ReadString leaves the existing value in place rather than
                    // clearing it.
                    if(tmp0 != null) obj.requestcode = tmp0;
                    continue;
                }
                case 2:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.BatchInfo(), source);
                    obj.number = source.ReadInt32();
                    continue;
                }
                // Unknown field numbers are not discarded but stored as extension data on the
                // object, to be re-emitted by AppendExtensionData on write.
                default: {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.BatchInfo(), source);
                    source.AppendExtensionData(obj);
                    continue;
                }
            }
        }
        // An empty message still yields a fresh instance, so callers never receive null from this
        // method.
        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.BatchInfo(), source);
        return obj;
    }
    /// <summary>
    /// Writes a DBAllBuilding as fields 1 to 25; numbers are part of the wire contract and must
    /// stay fixed even where the order of members looks unrelated (mapy is 19, after mapx 4 and
    /// mapz 5).
    /// </summary>
    private static void Write(global::ElnoRa.DBAllBuilding obj, global::ProtoBuf.ProtoWriter dest) {
        if (((object)obj).GetType() != typeof(global::ElnoRa.DBAllBuilding)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ElnoRa.DBAllBuilding), ((object)obj).GetType());
        string tmp0 = obj.userid;
        if(tmp0 == null) {
        } else if(tmp0 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp0, dest);
        }
        // kid uses Fixed64, always eight bytes, unlike the varint ints; the reader must use the
        // same wire type for field 2 or decoding fails.
        long tmp1 = obj.kid;
        if(tmp1 != default(long)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(tmp1, dest);
        }
        int tmp2 = obj.treeid;
        if(tmp2 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp2, dest);
        }
        // Floats go as Fixed32 (four bytes). Only exactly 0 is skipped: -0.0 compares equal to 0
        // and is dropped too, so it reads back as the initial value; NaN is never equal to 0 and
        // is written.
        float tmp3 = obj.mapx;
        if(tmp3 != default(float)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(tmp3, dest);
        }
        float tmp4 = obj.mapz;
        if(tmp4 != default(float)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(tmp4, dest);
        }
        int tmp5 = obj.powerall;
        if(tmp5 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp5, dest);
        }
        int tmp6 = obj.protect;
        if(tmp6 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp6, dest);
        }
        string tmp7 = obj.buildingid;
        if(tmp7 == null) {
        } else if(tmp7 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp7, dest);
        }
        int tmp8 = obj.levels;
        if(tmp8 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp8, dest);
        }
        string tmp9 = obj.buildingname;
        if(tmp9 == null) {
        } else if(tmp9 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp9, dest);
        }
        string tmp10 = obj.buildingmemo;
        if(tmp10 == null) {
        } else if(tmp10 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp10, dest);
        }
        int tmp11 = obj.buildingtype;
        if(tmp11 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp11, dest);
        }
        string tmp12 = obj.modelname;
        if(tmp12 == null) {
        } else if(tmp12 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp12, dest);
        }
        int tmp13 = obj.initlevel;
        if(tmp13 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp13, dest);
        }
        string tmp14 = obj.status;
        if(tmp14 == null) {
        } else if(tmp14 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp14, dest);
        }
        string tmp15 = obj.productid;
        if(tmp15 == null) {
        } else if(tmp15 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp15, dest);
        }
        // lasttime travels as plain text; no parsing or format check happens at this layer.
        string tmp16 = obj.lasttime;
        if(tmp16 == null) {
        } else if(tmp16 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp16, dest);
        }
        int tmp17 = obj.seconds;
        if(tmp17 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp17, dest);
        }
        float tmp18 = obj.mapy;
        if(tmp18 != default(float)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(tmp18, dest);
        }
        float tmp19 = obj.mapangle;
        if(tmp19 != default(float)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(tmp19, dest);
        }
        // The member name totletime is used as it stands; renaming it changes nothing on the wire,
        // but changing field 21 would.
        int tmp20 = obj.totletime;
        if(tmp20 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp20, dest);
        }
        int tmp21 = obj.costtime;
        if(tmp21 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp21, dest);
        }
        int tmp22 = obj.poweradd;
        if(tmp22 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp22, dest);
        }
        int tmp23 = obj.oreadd;
        if(tmp23 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp23, dest);
        }
        int tmp24 = obj.producttime;
        if(tmp24 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp24, dest);
        }
        // Preserved unknown fields follow field 25, so a writer that later adds field numbers must
        // not reuse ones a newer peer already sends.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Mirrors the writer field for field; a value missing from the stream is never reset, so when
    /// an existing obj is passed in, absent fields keep their old contents (merge semantics).
    /// </summary>
    private static global::ElnoRa.DBAllBuilding Read(global::ElnoRa.DBAllBuilding obj, global::ProtoBuf.ProtoReader source) {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    string tmp0 = source.ReadString();
                    if(tmp0 != null) obj.userid = tmp0;
                    continue;
                }
                case 2:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    // Must match the Fixed64 wire type the writer used for kid.
                    obj.kid = source.ReadInt64();
                    continue;
                }
                case 3:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.treeid = source.ReadInt32();
                    continue;
                }
                case 4:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    // Must match the Fixed32 wire type used by the writer; reading a float field
                    // as Int32 would misread the stream.
                    obj.mapx = source.ReadSingle();
                    continue;
                }
                case 5:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.mapz = source.ReadSingle();
                    continue;
                }
                case 6:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.powerall = source.ReadInt32();
                    continue;
                }
                case 7:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.protect = source.ReadInt32();
                    continue;
                }
                case 8:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    string tmp1 = source.ReadString();
                    // Absent or null strings leave buildingid untouched, which matters when
                    // merging into an existing object.
                    if(tmp1 != null) obj.buildingid = tmp1;
                    continue;
                }
                case 9:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.levels = source.ReadInt32();
                    continue;
                }
                case 10:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    string tmp2 = source.ReadString();
                    if(tmp2 != null) obj.buildingname = tmp2;
                    continue;
                }
                case 11:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    string tmp3 = source.ReadString();
                    if(tmp3 != null) obj.buildingmemo = tmp3;
                    continue;
                }
                case 12:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.buildingtype = source.ReadInt32();
                    continue;
                }
                case 13:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    string tmp4 = source.ReadString();
                    if(tmp4 != null) obj.modelname = tmp4;
                    continue;
                }
                case 14:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.initlevel = source.ReadInt32();
                    continue;
                }
                case 15:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    string tmp5 = source.ReadString();
                    if(tmp5 != null) obj.status = tmp5;
                    continue;
                }
                case 16:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    string tmp6 = source.ReadString();
                    if(tmp6 != null) obj.productid = tmp6;
                    continue;
                }
                case 17:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    string tmp7 = source.ReadString();
                    if(tmp7 != null) obj.lasttime = tmp7;
                    continue;
                }
                case 18:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.seconds = source.ReadInt32();
                    continue;
                }
                case 19:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    // mapy is field 19 although it sits beside mapx and mapz in meaning; keep the
                    // number as is.
                    obj.mapy = source.ReadSingle();
                    continue;
                }
                case 20:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.mapangle = source.ReadSingle();
                    continue;
                }
                case 21:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.totletime = source.ReadInt32();
                    continue;
                }
                case 22:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.costtime = source.ReadInt32();
                    continue;
                }
                case 23:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.poweradd = source.ReadInt32();
                    continue;
                }
                case 24:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.oreadd = source.ReadInt32();
                    continue;
                }
                case 25:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    obj.producttime = source.ReadInt32();
                    continue;
                }
                // Any field number outside 1 to 25, including ones added by a newer schema, is
                // kept as extension data rather than dropped.
                default: {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
                    source.AppendExtensionData(obj);
                    continue;
                }
            }
        }
        // Guarantees a non-null result even for a zero-length message.
        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAllBuilding(), source);
        return obj;
    }
    /// <summary>
    /// Writes a DBAmmoInfo as fields 1 to 16 using the same skip-default rules: empty or null
    /// strings, zero ints and zero floats produce nothing.
    /// </summary>
    private static void Write(global::ElnoRa.DBAmmoInfo obj, global::ProtoBuf.ProtoWriter dest) {
        if (((object)obj).GetType() != typeof(global::ElnoRa.DBAmmoInfo)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ElnoRa.DBAmmoInfo), ((object)obj).GetType());
        string tmp0 = obj.ammocode;
        if(tmp0 == null) {
        } else if(tmp0 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp0, dest);
        }
        string tmp1 = obj.ammotypecode;
        if(tmp1 == null) {
        } else if(tmp1 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp1, dest);
        }
        string tmp2 = obj.ammoname;
        if(tmp2 == null) {
        } else if(tmp2 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp2, dest);
        }
        int tmp3 = obj.productspeed;
        if(tmp3 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp3, dest);
        }
        int tmp4 = obj.killvalue;
        if(tmp4 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp4, dest);
        }
        int tmp5 = obj.flyspeed;
        if(tmp5 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp5, dest);
        }
        // explosionrange is the only float here and goes as Fixed32; a value of exactly 0 is not
        // sent.
        float tmp6 = obj.explosionrange;
        if(tmp6 != default(float)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(tmp6, dest);
        }
        string tmp7 = obj.unit;
        if(tmp7 == null) {
        } else if(tmp7 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp7, dest);
        }
        string tmp8 = obj.ammoicon;
        if(tmp8 == null) {
        } else if(tmp8 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp8, dest);
        }
        int tmp9 = obj.mineral;
        if(tmp9 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp9, dest);
        }
        int tmp10 = obj.power;
        if(tmp10 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp10, dest);
        }
        int tmp11 = obj.costtime;
        if(tmp11 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp11, dest);
        }
        // fireangle is an int and is sent as a varint; a negative angle costs ten bytes on the
        // wire.
        int tmp12 = obj.fireangle;
        if(tmp12 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp12, dest);
        }
        int tmp13 = obj.reach;
        if(tmp13 != default(int)) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(tmp13, dest);
        }
        string tmp14 = obj.ammotypename;
        if(tmp14 == null) {
        } else if(tmp14 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp14, dest);
        }
        string tmp15 = obj.ammomemo;
        if(tmp15 == null) {
        } else if(tmp15 != "") {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(tmp15, dest);
        }
        // Extension data from an earlier read is appended last so round-tripped messages keep
        // fields this type does not model.
        global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Same merge behaviour as the other readers: fields not present in the stream keep their
    /// current values on a passed-in object.
    /// </summary>
    private static global::ElnoRa.DBAmmoInfo Read(global::ElnoRa.DBAmmoInfo obj, global::ProtoBuf.ProtoReader source) {
        int num;
        while((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    string tmp0 = source.ReadString();
                    if(tmp0 != null) obj.ammocode = tmp0;
                    continue;
                }
                case 2:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    string tmp1 = source.ReadString();
                    if(tmp1 != null) obj.ammotypecode = tmp1;
                    continue;
                }
                case 3:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    string tmp2 = source.ReadString();
                    if(tmp2 != null) obj.ammoname = tmp2;
                    continue;
                }
                case 4:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    obj.productspeed = source.ReadInt32();
                    continue;
                }
                case 5:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    obj.killvalue = source.ReadInt32();
                    continue;
                }
                case 6:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    obj.flyspeed = source.ReadInt32();
                    continue;
                }
                case 7:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    // Read as Single to match the Fixed32 wire type of field 7.
                    obj.explosionrange = source.ReadSingle();
                    continue;
                }
                case 8:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    string tmp3 = source.ReadString();
                    if(tmp3 != null) obj.unit = tmp3;
                    continue;
                }
                case 9:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    string tmp4 = source.ReadString();
                    if(tmp4 != null) obj.ammoicon = tmp4;
                    continue;
                }
                case 10:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    obj.mineral = source.ReadInt32();
                    continue;
                }
                case 11:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    obj.power = source.ReadInt32();
                    continue;
                }
                case 12:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    obj.costtime = source.ReadInt32();
                    continue;
                }
                case 13:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    obj.fireangle = source.ReadInt32();
                    continue;
                }
                case 14:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    obj.reach = source.ReadInt32();
                    continue;
                }
                case 15:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    string tmp5 = source.ReadString();
                    if(tmp5 != null) obj.ammotypename = tmp5;
                    continue;
                }
                case 16:
                {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    string tmp6 = source.ReadString();
                    if(tmp6 != null) obj.ammomemo = tmp6;
                    continue;
                }
                // Unknown numbers, for example anything above 16, end up in the extension store
                // instead of raising an error.
                default: {
                    if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
                    source.AppendExtensionData(obj);
                    continue;
                }
            }
        }
        // A message with no fields still returns a new, default-valued DBAmmoInfo.
        if(obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ElnoRa.DBAmmoInfo(), source);
        return obj;
    }
}
