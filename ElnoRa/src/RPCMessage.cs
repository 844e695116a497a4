namespace ElnoRa
{
  using System;
  using ProtoBuf;
  
  /// <summary>
  /// Serializable allows ordinary .NET serialization in addition to protobuf; the ProtoContract
  /// name is the message name used in schema output and must stay stable for peers that generate
  /// code from it.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBAmmoInfo")]
  public class DBAmmoInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Initialising to "" matches the DefaultValue attribute, so a freshly built or freshly read
    /// instance never returns null for a field that was absent.
    /// </summary>
    private string _ammocode = "";
    private string _ammotypecode = "";
    private string _ammoname = "";
    private int _productspeed = default(int);
    private int _killvalue = default(int);
    private int _flyspeed = default(int);
    private float _explosionrange = default(float);
    private string _unit = "";
    private string _ammoicon = "";
    private int _mineral = default(int);
    private int _power = default(int);
    private int _costtime = default(int);
    private int _fireangle = default(int);
    private int _reach = default(int);
    private string _ammotypename = "";
    private string _ammomemo = "";

    /// <summary>
    /// Holds fields whose numbers this contract does not declare. It starts null and is created
    /// lazily by GetExtensionObject; it is not exposed as a property, so it is never part of the
    /// declared fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// The number in ProtoMember is what goes on the wire, not the property name or its position in
    /// the class. Renumbering, or reusing a number for a different type, breaks data exchanged with
    /// peers built from the old layout. Retired numbers should stay unused.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ammocode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammocode
    {
      get { return _ammocode; }
      set { _ammocode = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ammotypecode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammotypecode
    {
      get { return _ammotypecode; }
      set { _ammotypecode = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ammoname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammoname
    {
      get { return _ammoname; }
      set { _ammoname = value; }
    }

    /// <summary>
    /// TwosComplement encodes the int as a plain varint. Small non-negative values take one or two
    /// bytes, for example 100 takes one byte and 300 takes two. Any negative value is sign-extended
    /// to 64 bits and always takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"productspeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int productspeed
    {
      get { return _productspeed; }
      set { _productspeed = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"killvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int killvalue
    {
      get { return _killvalue; }
      set { _killvalue = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"flyspeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int flyspeed
    {
      get { return _flyspeed; }
      set { _flyspeed = value; }
    }

    /// <summary>
    /// FixedSize stores the float as exactly four bytes regardless of value. Switching the data
    /// format changes the wire type and breaks compatibility with peers using the current layout.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"explosionrange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float explosionrange
    {
      get { return _explosionrange; }
      set { _explosionrange = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unit
    {
      get { return _unit; }
      set { _unit = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ammoicon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammoicon
    {
      get { return _ammoicon; }
      set { _ammoicon = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"mineral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mineral
    {
      get { return _mineral; }
      set { _mineral = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"costtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int costtime
    {
      get { return _costtime; }
      set { _costtime = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"fireangle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fireangle
    {
      get { return _fireangle; }
      set { _fireangle = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"reach", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reach
    {
      get { return _reach; }
      set { _reach = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"ammotypename", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammotypename
    {
      get { return _ammotypename; }
      set { _ammotypename = value; }
    }

    /// <summary>
    /// Highest number in this contract; new fields should continue from 17.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"ammomemo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammomemo
    {
      get { return _ammomemo; }
      set { _ammomemo = value; }
    }

    /// <summary>
    /// Unknown fields read from a newer peer are stored in extensionObject and written back out on
    /// the next serialize, so a record can pass through this build without losing them. Passing
    /// createIfMissing as false lets a read return null when nothing unknown has been seen,
    /// avoiding an allocation per message.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Skill definition. Fields 9 to 20 carry per-stat bonuses added on top of a base value; they are
  /// plain ints, and nothing in this class limits their range or sign.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBSkillInfo")]
  public class DBSkillInfo : global::ProtoBuf.IExtensible
  {
    private string _skillid = "";
    private string _skilltypeid = "";
    private string _skillname = "";
    private int _studylevel = default(int);
    private int _mineral = default(int);
    private int _power = default(int);
    private int _costtime = default(int);
    private string _resultname = "";
    private int _hitrateadd = default(int);
    private int _dodgerateadd = default(int);
    private int _attackadd = default(int);
    private int _critcoefficientadd = default(int);
    private int _repairadd = default(int);
    private int _supplyadd = default(int);
    private int _armoradd = default(int);
    private int _productadd = default(int);
    private int _motility = default(int);
    private int _armadd = default(int);
    private int _experienceadd = default(int);
    private int _oreadd = default(int);
    private string _unit = "";
    private string _skilltypename = "";
    private string _skilltypememo = "";
    private string _clothing = "";
    private int _slotcode = default(int);
    private string _weaponid = "";

    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Numbers 1 to 26 are contiguous. New fields should take 27 or above so older readers route
    /// them into the extension store instead of misreading them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skillid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string skillid
    {
      get { return _skillid; }
      set { _skillid = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skilltypeid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string skilltypeid
    {
      get { return _skilltypeid; }
      set { _skilltypeid = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"skillname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string skillname
    {
      get { return _skillname; }
      set { _skillname = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"studylevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int studylevel
    {
      get { return _studylevel; }
      set { _studylevel = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mineral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mineral
    {
      get { return _mineral; }
      set { _mineral = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"costtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int costtime
    {
      get { return _costtime; }
      set { _costtime = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"resultname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string resultname
    {
      get { return _resultname; }
      set { _resultname = value; }
    }

    /// <summary>
    /// Bonus fields such as this one encode as varints; a negative bonus, if ever sent, costs ten
    /// bytes on the wire instead of one or two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"hitrateadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hitrateadd
    {
      get { return _hitrateadd; }
      set { _hitrateadd = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"dodgerateadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dodgerateadd
    {
      get { return _dodgerateadd; }
      set { _dodgerateadd = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"attackadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attackadd
    {
      get { return _attackadd; }
      set { _attackadd = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"critcoefficientadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int critcoefficientadd
    {
      get { return _critcoefficientadd; }
      set { _critcoefficientadd = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"repairadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int repairadd
    {
      get { return _repairadd; }
      set { _repairadd = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"supplyadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int supplyadd
    {
      get { return _supplyadd; }
      set { _supplyadd = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"armoradd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int armoradd
    {
      get { return _armoradd; }
      set { _armoradd = value; }
    }

    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"productadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int productadd
    {
      get { return _productadd; }
      set { _productadd = value; }
    }

    /// <summary>
    /// Unlike its neighbours this bonus has no "add" suffix, yet it sits in the same run of bonus
    /// numbers. The name is carried on the wire contract as written, so renaming it in schema
    /// tooling would not match.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"motility", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int motility
    {
      get { return _motility; }
      set { _motility = value; }
    }

    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"armadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int armadd
    {
      get { return _armadd; }
      set { _armadd = value; }
    }

    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"experienceadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int experienceadd
    {
      get { return _experienceadd; }
      set { _experienceadd = value; }
    }

    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"oreadd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int oreadd
    {
      get { return _oreadd; }
      set { _oreadd = value; }
    }

    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unit
    {
      get { return _unit; }
      set { _unit = value; }
    }

    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"skilltypename", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string skilltypename
    {
      get { return _skilltypename; }
      set { _skilltypename = value; }
    }

    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"skilltypememo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string skilltypememo
    {
      get { return _skilltypememo; }
      set { _skilltypememo = value; }
    }

    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"clothing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string clothing
    {
      get { return _clothing; }
      set { _clothing = value; }
    }

    /// <summary>
    /// Sent as an int, not a string like the other identifiers in this class, so a slot code of 0
    /// is indistinguishable from an unset slot.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"slotcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int slotcode
    {
      get { return _slotcode; }
      set { _slotcode = value; }
    }

    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"weaponid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string weaponid
    {
      get { return _weaponid; }
      set { _weaponid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// A player's equipped ammunition. It repeats the ammunition specification fields and adds a
  /// count in place of the type name and memo.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBUserEquipmentInfo")]
  public class DBUserEquipmentInfo : global::ProtoBuf.IExtensible
  {
    private string _ammocode = "";
    private string _ammotypecode = "";
    private string _ammoname = "";
    private int _productspeed = default(int);
    private int _killvalue = default(int);
    private int _flyspeed = default(int);
    private float _explosionrange = default(float);
    private string _unit = "";
    private string _ammoicon = "";
    private int _mineral = default(int);
    private int _power = default(int);
    private int _costtime = default(int);
    private int _fireangle = default(int);
    private int _reach = default(int);
    private int _ammonum = default(int);

    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Field numbers 1 to 14 here match DBAmmoInfo in number, name and type, so values for those
    /// fields decode the same in either class. Number 15 does not: here it is an int (varint wire
    /// type), while DBAmmoInfo uses 15 for the string ammotypename. Keep 1 to 14 aligned when
    /// editing either class, and do not treat one class's bytes as the other's once field 15 is
    /// present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ammocode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammocode
    {
      get { return _ammocode; }
      set { _ammocode = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ammotypecode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammotypecode
    {
      get { return _ammotypecode; }
      set { _ammotypecode = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ammoname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammoname
    {
      get { return _ammoname; }
      set { _ammoname = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"productspeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int productspeed
    {
      get { return _productspeed; }
      set { _productspeed = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"killvalue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int killvalue
    {
      get { return _killvalue; }
      set { _killvalue = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"flyspeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int flyspeed
    {
      get { return _flyspeed; }
      set { _flyspeed = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"explosionrange", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float explosionrange
    {
      get { return _explosionrange; }
      set { _explosionrange = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"unit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unit
    {
      get { return _unit; }
      set { _unit = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ammoicon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ammoicon
    {
      get { return _ammoicon; }
      set { _ammoicon = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"mineral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mineral
    {
      get { return _mineral; }
      set { _mineral = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"costtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int costtime
    {
      get { return _costtime; }
      set { _costtime = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"fireangle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fireangle
    {
      get { return _fireangle; }
      set { _fireangle = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"reach", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reach
    {
      get { return _reach; }
      set { _reach = value; }
    }

    /// <summary>
    /// Shares number 15 with DBAmmoInfo.ammotypename but with a different wire type, which is the
    /// one point where the two layouts diverge. Reading bytes that carry a string at 15 through
    /// this class would hit a wire-type mismatch rather than silently yield a count.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"ammonum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ammonum
    {
      get { return _ammonum; }
      set { _ammonum = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// A player's combined attack stats. The names mirror the skill bonus fields, but the numbers
  /// here run 1 to 10 while the bonuses in DBSkillInfo run 9 to 18; the two classes share no wire
  /// layout.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DBUserAttackEquipment")]
  public class DBUserAttackEquipment : global::ProtoBuf.IExtensible
  {
    private int _hitrate = default(int);
    private int _dodgerate = default(int);
    private int _attack = default(int);
    private int _critcoefficient = default(int);
    private int _repairspeed = default(int);
    private int _supplyspeed = default(int);
    private int _armorall = default(int);
    private int _productspeed = default(int);
    private int _motility = default(int);
    private int _arm = default(int);

    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Every field here is an int defaulting to 0, so a record whose stats are all zero serializes
    /// to an empty message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"hitrate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hitrate
    {
      get { return _hitrate; }
      set { _hitrate = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dodgerate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dodgerate
    {
      get { return _dodgerate; }
      set { _dodgerate = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attack
    {
      get { return _attack; }
      set { _attack = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"critcoefficient", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int critcoefficient
    {
      get { return _critcoefficient; }
      set { _critcoefficient = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"repairspeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int repairspeed
    {
      get { return _repairspeed; }
      set { _repairspeed = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"supplyspeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int supplyspeed
    {
      get { return _supplyspeed; }
      set { _supplyspeed = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"armorall", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int armorall
    {
      get { return _armorall; }
      set { _armorall = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"productspeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int productspeed
    {
      get { return _productspeed; }
      set { _productspeed = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"motility", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int motility
    {
      get { return _motility; }
      set { _motility = value; }
    }

    /// <summary>
    /// Highest number in this contract; new stats should continue from 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"arm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arm
    {
      get { return _arm; }
      set { _arm = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
}
