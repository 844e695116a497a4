using System;
using ProtoBuf;
using System.Collections.Generic;
using ProtoBuf.Meta;
using ElnoRa;

public sealed partial class RPCSerializer : TypeModel {
    /// <summary>
    /// Fills an existing DBExperience, or a new one if instance is null. Reading stops when
    /// ReadFieldHeader returns 0, at the end of this message or sub-item. A field that appears more
    /// than once keeps its last value, and fields absent from the input keep whatever the instance
    /// already held.
    /// </summary>
    private static ElnoRa.DBExperience Read(ElnoRa.DBExperience instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // Every case, including default, consumes its field's value. That way the next
        // ReadFieldHeader starts at a header and not partway through a value.
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        switch(fieldNumber)
            {
                // Fields 1, 3 and 4 are strings and all the others are ints. Any writer for
                // DBExperience must use these same numbers and wire types.
                case 1:
                    // The object is created only when the first field arrives, and NoteObject
                    // registers it with the reader before any field is stored on it. Every case
                    // repeats this guard because any field may come first.
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    { string tmpStr = source.ReadString(); if(tmpStr != null) instance.experienceid = tmpStr; }
                    break;
                case 2:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.levels = source.ReadInt32();
                    break;
                case 3:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    { string tmpStr = source.ReadString(); if(tmpStr != null) instance.nextid = tmpStr; }
                    break;
                case 4:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    { string tmpStr = source.ReadString(); if(tmpStr != null) instance.treename = tmpStr; }
                    break;
                case 5:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.slotnum = source.ReadInt32();
                    break;
                case 6:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.experiencevalue = source.ReadInt32();
                    break;
                case 7:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.hitrateadd = source.ReadInt32();
                    break;
                case 8:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.dodgerateadd = source.ReadInt32();
                    break;
                case 9:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.attackadd = source.ReadInt32();
                    break;
                case 10:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.critcoefficientadd = source.ReadInt32();
                    break;
                case 11:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.repairadd = source.ReadInt32();
                    break;
                case 12:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.supplyadd = source.ReadInt32();
                    break;
                case 13:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.armoradd = source.ReadInt32();
                    break;
                case 14:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.productadd = source.ReadInt32();
                    break;
                case 15:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.motility = source.ReadInt32();
                    break;
                case 16:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.armadd = source.ReadInt32();
                    break;
                case 17:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.experienceadd = source.ReadInt32();
                    break;
                // oreadd is field 18 in this message but field 12 in DBGradeTree. Field numbers
                // belong to each message type and cannot be shared across them.
                case 18:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.oreadd = source.ReadInt32();
                    break;
                // Unknown field numbers are kept as extension data on the instance instead of
                // being dropped. The Write methods append that data again, so fields added by a
                // newer schema survive a read and write round trip.
                default:
                    if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    source.AppendExtensionData(instance);
                    break;
            }
        // An empty message has no fields, so the loop never creates the object. This still returns
        // a non-null, default DBExperience in that case.
        if(instance==null) {instance = new ElnoRa.DBExperience();ProtoBuf.ProtoReader.NoteObject(instance, source);}
        // When instance was passed in non-null, the same reference comes back with only the fields
        // present in the input changed.
        return instance;
    }
    /// <summary>
    /// Empty values are skipped: an int field equal to 0 and a string field that is null or "" are
    /// never written. On reading, an absent field leaves the member unchanged, so a 0 or "" set on
    /// an object read from older data is not written out.
    /// </summary>
    private static void Write(ElnoRa.DBGradeTree obj, ProtoWriter dest) {
        // Only the exact type is encoded. A subclass instance throws here instead of being written
        // as its base and losing its extra members.
        if(obj.GetType() != typeof(ElnoRa.DBGradeTree)) TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.DBGradeTree), obj.GetType());
        {   int tmpVal_1_0 = obj.treeid;
            if(tmpVal_1_0 != 0) {
                // Negative ints written with WriteInt32 as a varint take ten bytes on the wire.
                // For example, -1 becomes ten bytes, while 1 becomes one.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_1_0, dest);
            } }
        { string tmpVal_2_0 = obj.buildingid;
            // Null and "" are treated alike and neither is written. A reader therefore cannot tell
            // an empty buildingid from one that was never set.
            if(tmpVal_2_0 != null && tmpVal_2_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_2_0, dest);
            } }
        {   int tmpVal_3_0 = obj.levels;
            // Small non-negative ints stay short as varints. A levels of 5 takes one byte and 300
            // takes two.
            if(tmpVal_3_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_3_0, dest);
            } }
        {   int tmpVal_4_0 = obj.parentid;
            // A parentid of 0 is left out. On reading, the target keeps its own parentid, which
            // for a new object is whatever its constructor sets.
            if(tmpVal_4_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_4_0, dest);
            } }
        { string tmpVal_5_0 = obj.treename;
            if(tmpVal_5_0 != null && tmpVal_5_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_5_0, dest);
            } }
        {   int tmpVal_6_0 = obj.efficiency;
            if(tmpVal_6_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_6_0, dest);
            } }
        {   int tmpVal_7_0 = obj.mineral;
            if(tmpVal_7_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_7_0, dest);
            } }
        {   int tmpVal_8_0 = obj.power;
            if(tmpVal_8_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_8_0, dest);
            } }
        {   int tmpVal_9_0 = obj.costtime;
            if(tmpVal_9_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_9_0, dest);
            } }
        {   int tmpVal_10_0 = obj.experience;
            if(tmpVal_10_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_10_0, dest);
            } }
        {   int tmpVal_11_0 = obj.poweradd;
            if(tmpVal_11_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_11_0, dest);
            } }
        {   int tmpVal_12_0 = obj.oreadd;
            if(tmpVal_12_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_12_0, dest);
            } }
        // This must stay after the known fields, so that preserved unknown fields are written back
        // out together with the fields this method knows.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Follows the same pattern as the DBExperience reader. Field numbers 1 to 12 must match the
    /// numbers used in the DBGradeTree Write method above, or values will end up in the wrong
    /// members.
    /// </summary>
    private static ElnoRa.DBGradeTree Read(ElnoRa.DBGradeTree instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        switch(fieldNumber)
            {
                case 1:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.treeid = source.ReadInt32();
                    break;
                // Fields 2 and 5 are the only strings in DBGradeTree. They match the String wire
                // type the writer uses for buildingid and treename, and every other field is a
                // varint int.
                case 2:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    { string tmpStr = source.ReadString(); if(tmpStr != null) instance.buildingid = tmpStr; }
                    break;
                case 3:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.levels = source.ReadInt32();
                    break;
                case 4:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.parentid = source.ReadInt32();
                    break;
                case 5:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    { string tmpStr = source.ReadString(); if(tmpStr != null) instance.treename = tmpStr; }
                    break;
                case 6:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.efficiency = source.ReadInt32();
                    break;
                case 7:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.mineral = source.ReadInt32();
                    break;
                case 8:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.power = source.ReadInt32();
                    break;
                case 9:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.costtime = source.ReadInt32();
                    break;
                case 10:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.experience = source.ReadInt32();
                    break;
                case 11:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.poweradd = source.ReadInt32();
                    break;
                case 12:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.oreadd = source.ReadInt32();
                    break;
                // Unrecognised fields are stored on the instance so that Write can emit them
                // again.
                default:
                    if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    source.AppendExtensionData(instance);
                    break;
            }
        // Ensures that an empty DBGradeTree message still yields an object rather than null.
        if(instance==null) {instance = new ElnoRa.DBGradeTree();ProtoBuf.ProtoReader.NoteObject(instance, source);}
        return instance;
    }
    /// <summary>
    /// The field numbers here must match the DBMessageAttachment reader below. An attachmentnum of
    /// 0 and empty strings are left out.
    /// </summary>
    private static void Write(ElnoRa.DBMessageAttachment obj, ProtoWriter dest) {
        // DBMessageAttachment must also be the exact type. A subclass throws before any field is
        // written.
        if(obj.GetType() != typeof(ElnoRa.DBMessageAttachment)) TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.DBMessageAttachment), obj.GetType());
        { string tmpVal_1_0 = obj.attachment;
            if(tmpVal_1_0 != null && tmpVal_1_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_1_0, dest);
            } }
        { string tmpVal_2_0 = obj.attachmenttype;
            if(tmpVal_2_0 != null && tmpVal_2_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_2_0, dest);
            } }
        {   int tmpVal_3_0 = obj.attachmentnum;
            // attachmentnum is the only varint here, sitting between the string fields. The reader
            // reads its case 3 with ReadInt32 to match.
            if(tmpVal_3_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_3_0, dest);
            } }
        { string tmpVal_4_0 = obj.attachmentcode;
            if(tmpVal_4_0 != null && tmpVal_4_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_4_0, dest);
            } }
        // Fields this writer does not know, kept when the object was read, are written back here
        // after field 4.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
    /// <summary>
    /// Reads into the given instance or into a new one. A null string from ReadString does not
    /// overwrite the existing value.
    /// </summary>
    private static ElnoRa.DBMessageAttachment Read(ElnoRa.DBMessageAttachment instance, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while((fieldNumber = source.ReadFieldHeader()) > 0)
        switch(fieldNumber)
            {
                case 1:
                    if(instance==null) {instance = new ElnoRa.DBMessageAttachment();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    { string tmpStr = source.ReadString(); if(tmpStr != null) instance.attachment = tmpStr; }
                    break;
                case 2:
                    if(instance==null) {instance = new ElnoRa.DBMessageAttachment();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    { string tmpStr = source.ReadString(); if(tmpStr != null) instance.attachmenttype = tmpStr; }
                    break;
                case 3:
                    if(instance==null) {instance = new ElnoRa.DBMessageAttachment();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    instance.attachmentnum = source.ReadInt32();
                    break;
                case 4:
                    if(instance==null) {instance = new ElnoRa.DBMessageAttachment();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    { string tmpStr = source.ReadString(); if(tmpStr != null) instance.attachmentcode = tmpStr; }
                    break;
                // Unknown numbers are stored on the instance instead of being dropped, so this
                // writer can send them out again.
                default:
                    if(instance==null) {instance = new ElnoRa.DBMessageAttachment();ProtoBuf.ProtoReader.NoteObject(instance, source);}
                    source.AppendExtensionData(instance);
                    break;
            }
        // A message with no fields still produces a default DBMessageAttachment.
        if(instance==null) {instance = new ElnoRa.DBMessageAttachment();ProtoBuf.ProtoReader.NoteObject(instance, source);}
        return instance;
    }
    /// <summary>
    /// Nested objects are written as length-delimited sub-items. StartSubItem must always be paired
    /// with EndSubItem using the same token, because EndSubItem closes that item's length prefix.
    /// Null nested objects are skipped entirely.
    /// </summary>
    private static void Write(ElnoRa.DBResponseMessage obj, ProtoWriter dest) {
        // DBResponseMessage must also be the exact type. A subclass throws before field 1 is
        // written.
        if(obj.GetType() != typeof(ElnoRa.DBResponseMessage)) TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.DBResponseMessage), obj.GetType());
        { string tmpVal_1_0 = obj.result;
            if(tmpVal_1_0 != null && tmpVal_1_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_1_0, dest);
            } }
        { ElnoRa.DBUserInfo tmpVal_2_0 = obj.userinfo;
            // Null is skipped, but a non-null userinfo is always framed, even if every field
            // inside it is empty. This gives a zero-length sub-item that still marks the field as
            // present.
            if(tmpVal_2_0 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
                // The nested Write runs between StartSubItem and EndSubItem. If it throws, for
                // example on an unexpected subtype, the exception leaves this method with the
                // sub-item still open.
                ProtoBuf.SubItemToken tmpToken_2_0 = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_2_0, dest); Write(tmpVal_2_0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_2_0, dest);
            } }
        { List<ElnoRa.DBBuildingBase> tmpVal_3_0 = obj.buildingbase; if(tmpVal_3_0 != null) {foreach(ElnoRa.DBBuildingBase tmpVal_3_ee in tmpVal_3_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                // Repeated message fields go out one entry at a time, each with its own header and
                // length prefix. A null list and an empty list both write nothing, so a reader
                // cannot tell them apart. Entries get no null check as the single fields do, so no
                // entry may be null.
                ProtoBuf.SubItemToken tmpToken_3_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_3_ee, dest); Write(tmpVal_3_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_3_ee, dest);
            }} }
        { ElnoRa.DBBuildingCore tmpVal_4_0 = obj.setbuildinginfo;
            if(tmpVal_4_0 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken tmpToken_4_0 = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_4_0, dest); Write(tmpVal_4_0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_4_0, dest);
            } }
        { List<ElnoRa.DBAllBuilding> tmpVal_5_0 = obj.allbuilding; if(tmpVal_5_0 != null) {foreach(ElnoRa.DBAllBuilding tmpVal_5_ee in tmpVal_5_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken tmpToken_5_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_5_ee, dest); Write(tmpVal_5_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_5_ee, dest);
            }} }
        { ElnoRa.DBGradeTree tmpVal_6_0 = obj.gradetree;
            // gradetree (field 6) and gradetreelist (field 25) share the type DBGradeTree. Only
            // the field number tells the single tree from a list entry.
            if(tmpVal_6_0 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken tmpToken_6_0 = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_6_0, dest); Write(tmpVal_6_0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_6_0, dest);
            } }
        { List<ElnoRa.DBAmmoInfo> tmpVal_7_0 = obj.ammoinfo; if(tmpVal_7_0 != null) {foreach(ElnoRa.DBAmmoInfo tmpVal_7_ee in tmpVal_7_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken tmpToken_7_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_7_ee, dest); Write(tmpVal_7_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_7_ee, dest);
            }} }
        { List<ElnoRa.DBSkillInfo> tmpVal_8_0 = obj.skillinfo; if(tmpVal_8_0 != null) {foreach(ElnoRa.DBSkillInfo tmpVal_8_ee in tmpVal_8_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, dest);
                // skillinfo (field 8) and clothinginfo (field 17) both hold DBSkillInfo and are
                // told apart only by field number.
                ProtoBuf.SubItemToken tmpToken_8_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_8_ee, dest); Write(tmpVal_8_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_8_ee, dest);
            }} }
        { string tmpVal_9_0 = obj.experienceid;
            if(tmpVal_9_0 != null && tmpVal_9_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_9_0, dest);
            } }
        { string tmpVal_10_0 = obj.experiencename;
            if(tmpVal_10_0 != null && tmpVal_10_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_10_0, dest);
            } }
        { List<string> tmpVal_11_0 = obj.userhaveskill; if(tmpVal_11_0 != null) {foreach(string tmpVal_11_ee in tmpVal_11_0) {
                // List strings have no empty check, unlike the single string fields. A "" entry is
                // still sent, so it keeps its place in the list.
                ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_11_ee, dest);
            }} }
        { List<ElnoRa.DBUserEquipmentInfo> tmpVal_12_0 = obj.equipmentinfo; if(tmpVal_12_0 != null) {foreach(ElnoRa.DBUserEquipmentInfo tmpVal_12_ee in tmpVal_12_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken tmpToken_12_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_12_ee, dest); Write(tmpVal_12_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_12_ee, dest);
            }} }
        { ElnoRa.DBUserAttackEquipment tmpVal_13_0 = obj.userattack;
            if(tmpVal_13_0 != null) { ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken tmpToken_13_0 = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_13_0, dest); Write(tmpVal_13_0, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_13_0, dest);
            } }
        { int tmpVal_14_0 = obj.ainums;
            if(tmpVal_14_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_14_0, dest);
            } }
        { int tmpVal_15_0 = obj.waitingtime;
            if(tmpVal_15_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_15_0, dest);
            } }
        { List<ElnoRa.DBExperience> tmpVal_16_0 = obj.experiencelist; if(tmpVal_16_0 != null) {foreach(ElnoRa.DBExperience tmpVal_16_ee in tmpVal_16_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.String, dest);
                // From field 16 on, the field header takes two bytes. Field 16 with the
                // length-delimited type gives 16 × 8 + 2 = 130, which is over the one-byte varint
                // limit of 127.
                ProtoBuf.SubItemToken tmpToken_16_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_16_ee, dest); Write(tmpVal_16_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_16_ee, dest);
            }} }
        { List<ElnoRa.DBSkillInfo> tmpVal_17_0 = obj.clothinginfo; if(tmpVal_17_0 != null) {foreach(ElnoRa.DBSkillInfo tmpVal_17_ee in tmpVal_17_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken tmpToken_17_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_17_ee, dest); Write(tmpVal_17_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_17_ee, dest);
            }} }
        {   int tmpVal_18_0 = obj.buyratio;
            if(tmpVal_18_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_18_0, dest);
            } }
        {   int tmpVal_19_0 = obj.baknum;
            if(tmpVal_19_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_19_0, dest);
            } }
        { string tmpVal_20_0 = obj.bakstr;
            if(tmpVal_20_0 != null && tmpVal_20_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_20_0, dest);
            } }
        {   int tmpVal_21_0 = obj.maxplayers;
            if(tmpVal_21_0 != 0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, dest); ProtoBuf.ProtoWriter.WriteInt32(tmpVal_21_0, dest);
            } }
        { string tmpVal_22_0 = obj.bbsstr;
            if(tmpVal_22_0 != null && tmpVal_22_0 != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.String, dest); ProtoBuf.ProtoWriter.WriteString(tmpVal_22_0, dest);
            } }
        { List<ElnoRa.DBUserUnit> tmpVal_23_0 = obj.userunit; if(tmpVal_23_0 != null) {foreach(ElnoRa.DBUserUnit tmpVal_23_ee in tmpVal_23_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken tmpToken_23_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_23_ee, dest); Write(tmpVal_23_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_23_ee, dest);
            }} }
        { List<ElnoRa.DBUserFriends> tmpVal_24_0 = obj.friendlist; if(tmpVal_24_0 != null) {foreach(ElnoRa.DBUserFriends tmpVal_24_ee in tmpVal_24_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken tmpToken_24_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_24_ee, dest); Write(tmpVal_24_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_24_ee, dest);
            }} }
        { List<ElnoRa.DBGradeTree> tmpVal_25_0 = obj.gradetreelist; if(tmpVal_25_0 != null) {foreach(ElnoRa.DBGradeTree tmpVal_25_ee in tmpVal_25_0) { ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.String, dest);
                // Field 25 gives a header of 25 × 8 + 2 = 202. That is also two bytes, repeated
                // once for every list entry.
                ProtoBuf.SubItemToken tmpToken_25_ee = ProtoBuf.ProtoWriter.StartSubItem(tmpVal_25_ee, dest); Write(tmpVal_25_ee, dest);
                ProtoBuf.ProtoWriter.EndSubItem(tmpToken_25_ee, dest);
            }} }
        // Unknown fields kept from an earlier read are written after all 25 known fields.
        ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
    }
}
