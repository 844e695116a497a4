using System;
using System.ComponentModel;

namespace ElnoRa
{
    /// <summary>
    /// Wire contract for one unit entry a player holds. Field numbers are the contract; keep them
    /// stable.
    /// </summary>
    [Serializable, global::ProtoBuf.ProtoContract(Name = @"DBUserUnit")]
    public class DBUserUnit : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        private long _wid = 0;
        /// <summary>
        /// FixedSize writes all eight bytes every time, so any wid costs the same, negative ones
        /// included, while a varint would take ten bytes for them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"wid", DataFormat = global::ProtoBuf.DataFormat.FixedSize), DefaultValue(0L)]
        public long wid
        {
            get { return _wid; }
            set { _wid = value; }
        }
        private string _unitcode = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"unitcode", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string unitcode
        {
            get { return _unitcode; }
            set { _unitcode = value; }
        }
        private string _isactive = "";
        /// <summary>
        /// A string, not a bool, so any text is carried unchanged; an empty value is left off the
        /// wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isactive", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string isactive
        {
            get { return _isactive; }
            set { _isactive = value; }
        }
        private int _unitnum = 0;
        /// <summary>
        /// Count and price default to 0 and are omitted when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"unitnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int unitnum
        {
            get { return _unitnum; }
            set { _unitnum = value; }
        }
        private int _unitprice = 0;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"unitprice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int unitprice
        {
            get { return _unitprice; }
            set { _unitprice = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
