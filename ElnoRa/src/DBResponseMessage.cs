using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ElnoRa
{
    /// <summary>
    /// Wire contract for a server reply. A reply fills only the fields it needs; every unset scalar
    /// and empty list adds nothing to the payload.
    /// </summary>
    [Serializable, global::ProtoBuf.ProtoContract(Name = @"DBResponseMessage")]
    public class DBResponseMessage : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private string _result = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Message-typed fields default to null and are written only when set, so a reader must
        /// check for null before use.
        /// </summary>
        private DBUserInfo _userinfo = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"userinfo", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public DBUserInfo userinfo
        {
            get { return _userinfo; }
            set { _userinfo = value; }
        }
        /// <summary>
        /// Repeated fields are read-only and created here, so they are never null. The deserialiser
        /// appends to the existing list, which means reading into an instance that already has
        /// items adds to them.
        /// </summary>
        private readonly List<DBBuildingBase> _buildingbase = new List<DBBuildingBase>();
        /// <summary>
        /// Repeated fields have no IsRequired or DefaultValue; an empty list writes nothing, and on
        /// read it stays empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"buildingbase", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBBuildingBase> buildingbase
        {
            get { return _buildingbase; }
        }
  
        private DBBuildingCore _setbuildinginfo = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"setbuildinginfo", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public DBBuildingCore setbuildinginfo
        {
            get { return _setbuildinginfo; }
            set { _setbuildinginfo = value; }
        }
        private readonly List<DBAllBuilding> _allbuilding = new List<DBAllBuilding>();
        [global::ProtoBuf.ProtoMember(5, Name = @"allbuilding", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBAllBuilding> allbuilding
        {
            get { return _allbuilding; }
        }
  
        private DBGradeTree _gradetree = null;
        /// <summary>
        /// The single gradetree at 6 and the gradetreelist at 25 are separate fields; filling one
        /// does not fill the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"gradetree", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public DBGradeTree gradetree
        {
            get { return _gradetree; }
            set { _gradetree = value; }
        }
        private readonly List<DBAmmoInfo> _ammoinfo = new List<DBAmmoInfo>();
        [global::ProtoBuf.ProtoMember(7, Name = @"ammoinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBAmmoInfo> ammoinfo
        {
            get { return _ammoinfo; }
        }
  
        private readonly List<DBSkillInfo> _skillinfo = new List<DBSkillInfo>();
        [global::ProtoBuf.ProtoMember(8, Name = @"skillinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBSkillInfo> skillinfo
        {
            get { return _skillinfo; }
        }
  
        private string _experienceid = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"experienceid", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string experienceid
        {
            get { return _experienceid; }
            set { _experienceid = value; }
        }
        private string _experiencename = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"experiencename", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string experiencename
        {
            get { return _experiencename; }
            set { _experiencename = value; }
        }
        private readonly List<string> _userhaveskill = new List<string>();
        /// <summary>
        /// Strings are written as separate length-prefixed entries, in list order, and the order is
        /// kept on read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"userhaveskill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> userhaveskill
        {
            get { return _userhaveskill; }
        }
  
        private readonly List<DBUserEquipmentInfo> _equipmentinfo = new List<DBUserEquipmentInfo>();
        [global::ProtoBuf.ProtoMember(12, Name = @"equipmentinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBUserEquipmentInfo> equipmentinfo
        {
            get { return _equipmentinfo; }
        }
  
        private DBUserAttackEquipment _userattack = null;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"userattack", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public DBUserAttackEquipment userattack
        {
            get { return _userattack; }
            set { _userattack = value; }
        }
        private int _ainums = 0;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"ainums", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int ainums
        {
            get { return _ainums; }
            set { _ainums = value; }
        }
        private int _waitingtime = 0;
        /// <summary>
        /// An int with no unit given in this contract; both sides must agree on what it counts.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"waitingtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int waitingtime
        {
            get { return _waitingtime; }
            set { _waitingtime = value; }
        }
        private readonly List<DBExperience> _experiencelist = new List<DBExperience>();
        [global::ProtoBuf.ProtoMember(16, Name = @"experiencelist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBExperience> experiencelist
        {
            get { return _experiencelist; }
        }
  
        /// <summary>
        /// This uses the same element type as skillinfo but a different number, 17, so the two
        /// lists never mix on the wire.
        /// </summary>
        private readonly List<DBSkillInfo> _clothinginfo = new List<DBSkillInfo>();
        [global::ProtoBuf.ProtoMember(17, Name = @"clothinginfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBSkillInfo> clothinginfo
        {
            get { return _clothinginfo; }
        }
  
        private int _buyratio = 0;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"buyratio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int buyratio
        {
            get { return _buyratio; }
            set { _buyratio = value; }
        }
        private int _baknum = 0;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"baknum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int baknum
        {
            get { return _baknum; }
            set { _baknum = value; }
        }
        private string _bakstr = "";
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"bakstr", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string bakstr
        {
            get { return _bakstr; }
            set { _bakstr = value; }
        }
        /// <summary>
        /// 0 is the default and is not sent, so an unset limit arrives as 0.
        /// </summary>
        private int _maxplayers = 0;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"maxplayers", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int maxplayers
        {
            get { return _maxplayers; }
            set { _maxplayers = value; }
        }
        private string _bbsstr = "";
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"bbsstr", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string bbsstr
        {
            get { return _bbsstr; }
            set { _bbsstr = value; }
        }
        private readonly List<DBUserUnit> _userunit = new List<DBUserUnit>();
        [global::ProtoBuf.ProtoMember(23, Name = @"userunit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBUserUnit> userunit
        {
            get { return _userunit; }
        }
  
        private readonly List<DBUserFriends> _friendlist = new List<DBUserFriends>();
        [global::ProtoBuf.ProtoMember(24, Name = @"friendlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBUserFriends> friendlist
        {
            get { return _friendlist; }
        }
  
        private readonly List<DBGradeTree> _gradetreelist = new List<DBGradeTree>();
        [global::ProtoBuf.ProtoMember(25, Name = @"gradetreelist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<DBGradeTree> gradetreelist
        {
            get { return _gradetreelist; }
        }
        /// <summary>
        /// Gives protobuf-net the buffer of unknown fields, so fields added by a newer peer survive
        /// being passed through this reply.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
