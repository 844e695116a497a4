#pragma warning disable CS1591, CS0612, CS3021
#region Designer generated code

using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ElnoRa
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RPCMessage")]
  public class RPCMessage : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _source = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string source
    {
      get { return _source; }
      set { _source = value; }
    }

    private int _targetLen = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetLen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetLen
    {
      get { return _targetLen; }
      set { _targetLen = value; }
    }

    private global::System.Collections.Generic.List<string> _targets = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"targets", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> targets
    {
      get { return _targets; }
      set { _targets = value; }
    }

    private string _funcname = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"funcname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string funcname
    {
      get { return _funcname; }
      set { _funcname = value; }
    }

    private int _rpcmode = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rpcmode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rpcmode
    {
      get { return _rpcmode; }
      set { _rpcmode = value; }
    }

    private string _type = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string type
    {
      get { return _type; }
      set { _type = value; }
    }

    private int _id = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    private string _owner = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"owner", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string owner
    {
      get { return _owner; }
      set { _owner = value; }
    }

    private byte[] _param = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] param
    {
      get { return _param; }
      set { _param = value; }
    }

    private int _fromid = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"fromid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fromid
    {
      get { return _fromid; }
      set { _fromid = value; }
    }

    private int _toid = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"toid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int toid
    {
      get { return _toid; }
      set { _toid = value; }
    }

    private long _ping = default(long);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ping", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long ping
    {
      get { return _ping; }
      set { _ping = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Room")]
  public class Room : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _guid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    private string _roomname = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roomname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roomname
    {
      get { return _roomname; }
      set { _roomname = value; }
    }

    private int _limitnum = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"limitnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int limitnum
    {
      get { return _limitnum; }
      set { _limitnum = value; }
    }

    private int _connected = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"connected", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int connected
    {
      get { return _connected; }
      set { _connected = value; }
    }

    private bool _waiting = default(bool);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"waiting", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool waiting
    {
      get { return _waiting; }
      set { _waiting = value; }
    }

    private readonly global::System.Collections.Generic.List<string> _otherguid = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(6, Name=@"otherguid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> otherguid
    {
      get { return _otherguid; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoomList")]
  public class RoomList : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private readonly global::System.Collections.Generic.List<Room> _rooms = new global::System.Collections.Generic.List<Room>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rooms", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Room> rooms
    {
      get { return _rooms; }
    }

    private int _status = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResponseMessage")]
  public class ResponseMessage : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _result = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string result
    {
      get { return _result; }
      set { _result = value; }
    }

    private readonly global::System.Collections.Generic.List<string> _faillist = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(2, Name=@"faillist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> faillist
    {
      get { return _faillist; }
    }

    private long _ping = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ping", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long ping
    {
      get { return _ping; }
      set { _ping = value; }
    }

    private RoomList _roomlist = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roomlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RoomList roomlist
    {
      get { return _roomlist; }
      set { _roomlist = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BatchInfo")]
  public class BatchInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _requestcode = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"requestcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string requestcode
    {
      get { return _requestcode; }
      set { _requestcode = value; }
    }

    private int _number = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int number
    {
      get { return _number; }
      set { _number = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBMessageAttachment")]
  public class DBMessageAttachment : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _attachment = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"attachment", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string attachment
    {
      get { return _attachment; }
      set { _attachment = value; }
    }

    private string _attachmenttype = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"attachmenttype", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string attachmenttype
    {
      get { return _attachmenttype; }
      set { _attachmenttype = value; }
    }

    private int _attachmentnum = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attachmentnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attachmentnum
    {
      get { return _attachmentnum; }
      set { _attachmentnum = value; }
    }

    private string _attachmentcode = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"attachmentcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string attachmentcode
    {
      get { return _attachmentcode; }
      set { _attachmentcode = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RequestMessage")]
  public class RequestMessage : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _guid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    private float _x = default(float);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float x
    {
      get { return _x; }
      set { _x = value; }
    }

    private float _z = default(float);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float z
    {
      get { return _z; }
      set { _z = value; }
    }

    private int _treeid = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"treeid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int treeid
    {
      get { return _treeid; }
      set { _treeid = value; }
    }

    private string _buildingid = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"buildingid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string buildingid
    {
      get { return _buildingid; }
      set { _buildingid = value; }
    }

    private int _levels = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"levels", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int levels
    {
      get { return _levels; }
      set { _levels = value; }
    }

    private long _kid = default(long);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"kid", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long kid
    {
      get { return _kid; }
      set { _kid = value; }
    }

    private string _productid = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"productid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string productid
    {
      get { return _productid; }
      set { _productid = value; }
    }

    private string _ammocode = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ammocode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammocode
    {
      get { return _ammocode; }
      set { _ammocode = value; }
    }

    private string _user = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string user
    {
      get { return _user; }
      set { _user = value; }
    }

    private string _pwd = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"pwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string pwd
    {
      get { return _pwd; }
      set { _pwd = value; }
    }

    private string _skillid = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"skillid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string skillid
    {
      get { return _skillid; }
      set { _skillid = value; }
    }

    private string _experienceid = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"experienceid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string experienceid
    {
      get { return _experienceid; }
      set { _experienceid = value; }
    }

    private string _weaponid = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"weaponid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string weaponid
    {
      get { return _weaponid; }
      set { _weaponid = value; }
    }

    private float _y = default(float);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float y
    {
      get { return _y; }
      set { _y = value; }
    }

    private float _angle = default(float);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"angle", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float angle
    {
      get { return _angle; }
      set { _angle = value; }
    }

    private readonly global::System.Collections.Generic.List<BatchInfo> _batchinfo = new global::System.Collections.Generic.List<BatchInfo>();
    [global::ProtoBuf.ProtoMember(17, Name=@"batchinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BatchInfo> batchinfo
    {
      get { return _batchinfo; }
    }

    private readonly global::System.Collections.Generic.List<DBMessageAttachment> _attachments = new global::System.Collections.Generic.List<DBMessageAttachment>();
    [global::ProtoBuf.ProtoMember(18, Name=@"attachments", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DBMessageAttachment> attachments
    {
      get { return _attachments; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBUserInfo")]
  public class DBUserInfo : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private string _userid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"userid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string userid
    {
      get { return _userid; }
      set { _userid = value; }
    }

    private string _username = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string username
    {
      get { return _username; }
      set { _username = value; }
    }

    private string _password = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }

    private string _isonline = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isonline", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string isonline
    {
      get { return _isonline; }
      set { _isonline = value; }
    }

    private int _energy = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int energy
    {
      get { return _energy; }
      set { _energy = value; }
    }

    private int _energyvalue = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"energyvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int energyvalue
    {
      get { return _energyvalue; }
      set { _energyvalue = value; }
    }

    private int _oreprice = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"oreprice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int oreprice
    {
      get { return _oreprice; }
      set { _oreprice = value; }
    }

    private int _power = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }

    private int _experience = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"experience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int experience
    {
      get { return _experience; }
      set { _experience = value; }
    }

    private int _messagenum = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"messagenum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int messagenum
    {
      get { return _messagenum; }
      set { _messagenum = value; }
    }

    private string _registerip = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"registerip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string registerip
    {
      get { return _registerip; }
      set { _registerip = value; }
    }

    private string _registertimer = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"registertimer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string registertimer
    {
      get { return _registertimer; }
      set { _registertimer = value; }
    }

    private string _lasttime = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"lasttime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lasttime
    {
      get { return _lasttime; }
      set { _lasttime = value; }
    }

    private string _isstop = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"isstop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string isstop
    {
      get { return _isstop; }
      set { _isstop = value; }
    }

    private int _slots = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"slots", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int slots
    {
      get { return _slots; }
      set { _slots = value; }
    }

    private int _doublenum = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"doublenum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int doublenum
    {
      get { return _doublenum; }
      set { _doublenum = value; }
    }

    private int _newstatus = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"newstatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int newstatus
    {
      get { return _newstatus; }
      set { _newstatus = value; }
    }

    private string _freedate = "";
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"freedate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string freedate
    {
      get { return _freedate; }
      set { _freedate = value; }
    }

    private bool _isfree = default(bool);
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"isfree", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isfree
    {
      get { return _isfree; }
      set { _isfree = value; }
    }

    private int _coins = default(int);
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"coins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int coins
    {
      get { return _coins; }
      set { _coins = value; }
    }

    private int _singlenums = default(int);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"singlenums", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int singlenums
    {
      get { return _singlenums; }
      set { _singlenums = value; }
    }

    private int _buynums = default(int);
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"buynums", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int buynums
    {
      get { return _buynums; }
      set { _buynums = value; }
    }

    private int _nowaitingnums = default(int);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"nowaitingnums", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int nowaitingnums
    {
      get { return _nowaitingnums; }
      set { _nowaitingnums = value; }
    }

    private int _loginins = default(int);
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"loginins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int loginins
    {
      get { return _loginins; }
      set { _loginins = value; }
    }

    private int _renames = default(int);
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"renames", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int renames
    {
      get { return _renames; }
      set { _renames = value; }
    }

    private int _friendnum = default(int);
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"friendnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int friendnum
    {
      get { return _friendnum; }
      set { _friendnum = value; }
    }

    private int _waitingnum = default(int);
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"waitingnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int waitingnum
    {
      get { return _waitingnum; }
      set { _waitingnum = value; }
    }

    private int _unreadnum = default(int);
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"unreadnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unreadnum
    {
      get { return _unreadnum; }
      set { _unreadnum = value; }
    }

    private string _invisible = "";
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"invisible", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string invisible
    {
      get { return _invisible; }
      set { _invisible = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#endregion
#pragma warning restore CS1591, CS0612, CS3021
