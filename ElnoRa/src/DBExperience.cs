using System;
using System.ComponentModel;

namespace ElnoRa
{
    /// <summary>
    /// Wire contract for one experience level and its stat bonuses. Peers match fields by the
    /// ProtoMember numbers, not by property names, so a number must never be renumbered or reused
    /// for another meaning once messages are exchanged.
    /// </summary>
    [Serializable, global::ProtoBuf.ProtoContract(Name = @"DBExperience")]
    public class DBExperience : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Keeps fields whose numbers this class does not know, so a message from a newer peer
        /// survives a read and rewrite without losing them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        private string _experienceid = "";
        /// <summary>
        /// The DefaultValue must match the field initialiser. protobuf-net leaves out a field equal
        /// to its default, and the reader then keeps the initialiser, so a mismatch would change
        /// the value after a round trip.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"experienceid", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string experienceid
        {
            get { return _experienceid; }
            set { _experienceid = value; }
        }
        private int _levels = 0;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative value always takes ten bytes. A
        /// negative bonus still round-trips correctly, only larger.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"levels", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int levels
        {
            get { return _levels; }
            set { _levels = value; }
        }
        private string _nextid = "";
        /// <summary>
        /// Empty string means unset: it is the default and is not written to the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"nextid", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string nextid
        {
            get { return _nextid; }
            set { _nextid = value; }
        }
        private string _treename = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"treename", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
        public string treename
        {
            get { return _treename; }
            set { _treename = value; }
        }
        private int _slotnum = 0;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"slotnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int slotnum
        {
            get { return _slotnum; }
            set { _slotnum = value; }
        }
        private int _experiencevalue = 0;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"experiencevalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int experiencevalue
        {
            get { return _experiencevalue; }
            set { _experiencevalue = value; }
        }
        private int _hitrateadd = 0;
        /// <summary>
        /// The bonus fields from 7 to 18 all default to 0, so a zero bonus costs no bytes, and a
        /// reader cannot tell a sent zero from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"hitrateadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int hitrateadd
        {
            get { return _hitrateadd; }
            set { _hitrateadd = value; }
        }
        private int _dodgerateadd = 0;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"dodgerateadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int dodgerateadd
        {
            get { return _dodgerateadd; }
            set { _dodgerateadd = value; }
        }
        private int _attackadd = 0;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"attackadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int attackadd
        {
            get { return _attackadd; }
            set { _attackadd = value; }
        }
        private int _critcoefficientadd = 0;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"critcoefficientadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int critcoefficientadd
        {
            get { return _critcoefficientadd; }
            set { _critcoefficientadd = value; }
        }
        private int _repairadd = 0;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"repairadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int repairadd
        {
            get { return _repairadd; }
            set { _repairadd = value; }
        }
        private int _supplyadd = 0;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"supplyadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int supplyadd
        {
            get { return _supplyadd; }
            set { _supplyadd = value; }
        }
        private int _armoradd = 0;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"armoradd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int armoradd
        {
            get { return _armoradd; }
            set { _armoradd = value; }
        }
        private int _productadd = 0;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"productadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int productadd
        {
            get { return _productadd; }
            set { _productadd = value; }
        }
        private int _motility = 0;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"motility", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int motility
        {
            get { return _motility; }
            set { _motility = value; }
        }
        private int _armadd = 0;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"armadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int armadd
        {
            get { return _armadd; }
            set { _armadd = value; }
        }
        private int _experienceadd = 0;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"experienceadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int experienceadd
        {
            get { return _experienceadd; }
            set { _experienceadd = value; }
        }
        private int _oreadd = 0;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"oreadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
        public int oreadd
        {
            get { return _oreadd; }
            set { _oreadd = value; }
        }
        /// <summary>
        /// Part of IExtensible, used by protobuf-net to hold and read the unknown-field buffer.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
