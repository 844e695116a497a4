/*
 * Encodes and decodes request, response, room, room-list and RPC message objects in the
 * protocol-buffer wire format, using protobuf-net's ProtoWriter and ProtoReader. Each Write first
 * rejects subclasses. It then emits every non-default member as a numbered field in ascending
 * order, calls the matching Write for nested messages wrapped in sub-item tokens, and finally
 * appends any unknown fields kept from an earlier read. Each Read loops over field headers,
 * creates its target object on the first field it meets, registers it with the reader, dispatches
 * on the field number and stores unrecognised fields as extension data. Field numbers in the Write
 * and Read for the same type must agree, or values land in the wrong members or end up as
 * extension data.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
	public sealed partial class RPCSerializer : TypeModel
	{
		/// <summary>
		/// Serialises a into b as fields 1 through 18. Any member holding its default (null or
		/// empty string, zero number, null list) is skipped, so a reader leaves that member at
		/// whatever a freshly created object holds. a must be non-null, since GetType is called on
		/// it first.
		/// </summary>
		private static void Write(ElnoRa.RequestMessage a, ProtoWriter b)
		{
			// Exact-type check: an instance of any subclass makes ThrowUnexpectedSubtype raise, so
			// such an object is rejected rather than written with only these fields.
			if (a.GetType() != typeof(ElnoRa.RequestMessage))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.RequestMessage), a.GetType());
			}
			string guid = a.guid;
			// Strings need both checks: null and "" are each omitted, so after a round trip a
			// reader cannot tell an empty guid from an absent one.
			if (guid != null)
			{
				if (guid != "")
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, b);
					ProtoWriter.WriteString(guid, b);
				}
			}
			float x = a.x;
			// Floats go out as Fixed32, four bytes each. Because -0f == 0f in C#, negative zero is
			// skipped too, while NaN compares unequal to zero and is written.
			if (x != 0f)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, b);
				ProtoWriter.WriteSingle(x, b);
			}
			float z = a.z;
			if (z != 0f)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, b);
				ProtoWriter.WriteSingle(z, b);
			}
			int treeid = a.treeid;
			// Int32 values use varint encoding and negatives are sign-extended, so treeid = -1
			// costs ten bytes after the header while treeid = 5 costs one.
			if (treeid != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
				ProtoWriter.WriteInt32(treeid, b);
			}
			string buildingid = a.buildingid;
			if (buildingid != null)
			{
				if (buildingid != "")
				{
					ProtoWriter.WriteFieldHeader(5, WireType.String, b);
					ProtoWriter.WriteString(buildingid, b);
				}
			}
			int levels = a.levels;
			if (levels != 0)
			{
				ProtoWriter.WriteFieldHeader(6, WireType.Variant, b);
				ProtoWriter.WriteInt32(levels, b);
			}
			long kid = a.kid;
			// kid uses Fixed64, so any non-zero value takes eight bytes after the header; kid = 1
			// still writes all eight.
			if (kid != 0L)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.Fixed64, b);
				ProtoWriter.WriteInt64(kid, b);
			}
			string productid = a.productid;
			if (productid != null)
			{
				if (productid != "")
				{
					ProtoWriter.WriteFieldHeader(8, WireType.String, b);
					ProtoWriter.WriteString(productid, b);
				}
			}
			string ammocode = a.ammocode;
			if (ammocode != null)
			{
				if (ammocode != "")
				{
					ProtoWriter.WriteFieldHeader(9, WireType.String, b);
					ProtoWriter.WriteString(ammocode, b);
				}
			}
			string user = a.user;
			if (user != null)
			{
				if (user != "")
				{
					ProtoWriter.WriteFieldHeader(10, WireType.String, b);
					ProtoWriter.WriteString(user, b);
				}
			}
			string pwd = a.pwd;
			if (pwd != null)
			{
				if (pwd != "")
				{
					ProtoWriter.WriteFieldHeader(11, WireType.String, b);
					ProtoWriter.WriteString(pwd, b);
				}
			}
			string skillid = a.skillid;
			if (skillid != null)
			{
				if (skillid != "")
				{
					ProtoWriter.WriteFieldHeader(12, WireType.String, b);
					ProtoWriter.WriteString(skillid, b);
				}
			}
			string experienceid = a.experienceid;
			if (experienceid != null)
			{
				if (experienceid != "")
				{
					ProtoWriter.WriteFieldHeader(13, WireType.String, b);
					ProtoWriter.WriteString(experienceid, b);
				}
			}
			string weaponid = a.weaponid;
			if (weaponid != null)
			{
				if (weaponid != "")
				{
					ProtoWriter.WriteFieldHeader(14, WireType.String, b);
					ProtoWriter.WriteString(weaponid, b);
				}
			}
			// Fields 15 and 16 follow field 14, which keeps the output in ascending field-number
			// order even though y is stored apart from x and z.
			float y = a.y;
			if (y != 0f)
			{
				ProtoWriter.WriteFieldHeader(15, WireType.Fixed32, b);
				ProtoWriter.WriteSingle(y, b);
			}
			float angle = a.angle;
			if (angle != 0f)
			{
				ProtoWriter.WriteFieldHeader(16, WireType.Fixed32, b);
				ProtoWriter.WriteSingle(angle, b);
			}
			List<ElnoRa.BatchInfo> batchinfo = a.batchinfo;
			if (batchinfo != null)
			{
				// Each element becomes its own field-17 record. The StartSubItem/EndSubItem pair
				// wraps the nested Write as a length-delimited block, and each token must reach
				// its own EndSubItem before the next element starts. A null list and an empty list
				// both write nothing.
				foreach (ElnoRa.BatchInfo current in batchinfo)
				{
					ProtoWriter.WriteFieldHeader(17, WireType.String, b);
					SubItemToken token = ProtoWriter.StartSubItem(current, b);
					RPCSerializer.Write(current, b);
					ProtoWriter.EndSubItem(token, b);
				}
			}
			List<ElnoRa.DBMessageAttachment> attachments = a.attachments;
			if (attachments != null)
			{
				foreach (ElnoRa.DBMessageAttachment current2 in attachments)
				{
					ProtoWriter.WriteFieldHeader(18, WireType.String, b);
					SubItemToken token2 = ProtoWriter.StartSubItem(current2, b);
					RPCSerializer.Write(current2, b);
					ProtoWriter.EndSubItem(token2, b);
				}
			}
			// Appends the fields an earlier Read stored as extension data on a, so unknown fields
			// survive a read-then-write round trip. It runs last, after every known field.
			ProtoWriter.AppendExtensionData(a, b);
		}
		/// <summary>
		/// Decodes fields from b into a and only creates the object when a is null. Passing an
		/// existing instance merges into it: scalars are overwritten, and strings are replaced only
		/// by non-null reads. The result is non-null even for input with no fields.
		/// </summary>
		private static ElnoRa.RequestMessage Read(ElnoRa.RequestMessage a, ProtoReader b)
		{
			int field;
			// ReadFieldHeader yields 0 at the end of the current sub-item or stream, which ends
			// the loop. Input field order does not matter because each header is matched by its
			// number.
			while ((field = b.ReadFieldHeader()) > 0)
			{
				// The create-and-NoteObject block is repeated in every branch so the object exists
				// before any member is set. NoteObject registers it with the reader right after
				// construction.
				if (field != 1)
				{
					if (field != 2)
					{
						if (field == 3)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							a.z = b.ReadSingle();
						}
						else if (field == 4)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							a.treeid = b.ReadInt32();
						}
						else if (field == 5)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							// The decoded string is assigned only when non-null, so otherwise the
							// merged object keeps its previous buildingid; the other string fields
							// follow the same rule.
							string buildingid = b.ReadString();
							if (buildingid != null)
							{
								a.buildingid = buildingid;
							}
						}
						else if (field == 6)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							a.levels = b.ReadInt32();
						}
						else if (field == 7)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							// ReadInt64 decodes kid according to the wire type announced in the
							// header, which is Fixed64 for data written by the Write above.
							a.kid = b.ReadInt64();
						}
						else if (field == 8)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							string productid = b.ReadString();
							if (productid != null)
							{
								a.productid = productid;
							}
						}
						else if (field == 9)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							string ammocode = b.ReadString();
							if (ammocode != null)
							{
								a.ammocode = ammocode;
							}
						}
						else if (field == 10)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							string user = b.ReadString();
							if (user != null)
							{
								a.user = user;
							}
						}
						else if (field == 11)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							string pwd = b.ReadString();
							if (pwd != null)
							{
								a.pwd = pwd;
							}
						}
						else if (field == 12)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							string skillid = b.ReadString();
							if (skillid != null)
							{
								a.skillid = skillid;
							}
						}
						else if (field == 13)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							string experienceid = b.ReadString();
							if (experienceid != null)
							{
								a.experienceid = experienceid;
							}
						}
						else if (field == 14)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							string weaponid = b.ReadString();
							if (weaponid != null)
							{
								a.weaponid = weaponid;
							}
						}
						else if (field == 15)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							a.y = b.ReadSingle();
						}
						else if (field == 16)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							a.angle = b.ReadSingle();
						}
						else if (field == 17)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							List<ElnoRa.BatchInfo> batchinfo = a.batchinfo;
							if (batchinfo == null)
							{
								batchinfo = new List<ElnoRa.BatchInfo>();
							}
							// FieldNumber is the number of the header just read (17 here). It is
							// captured so the loop below can look for further records with that
							// same number.
							int fieldNumber = b.FieldNumber;
							// The do/while consumes adjacent records with the same field number.
							// TryReadFieldHeader only advances when the next header matches, so a
							// later, non-adjacent field-17 record comes back through the outer
							// loop.
							do
							{
								SubItemToken token = ProtoReader.StartSubItem(b);
								// Passing null makes the nested Read construct a fresh BatchInfo.
								// The enclosing StartSubItem limits that Read to the element's own
								// length-delimited bytes.
								ElnoRa.BatchInfo item = RPCSerializer.Read((ElnoRa.BatchInfo)null, b);
								ProtoReader.EndSubItem(token, b);
								batchinfo.Add(item);
							}
							while (b.TryReadFieldHeader(fieldNumber));
						}
						else if (field == 18)
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							List<ElnoRa.DBMessageAttachment> attachments = a.attachments;
							if (attachments == null)
							{
								attachments = new List<ElnoRa.DBMessageAttachment>();
							}
							int fieldNumber2 = b.FieldNumber;
							do
							{
								SubItemToken token2 = ProtoReader.StartSubItem(b);
								ElnoRa.DBMessageAttachment item2 = RPCSerializer.Read((ElnoRa.DBMessageAttachment)null, b);
								ProtoReader.EndSubItem(token2, b);
								attachments.Add(item2);
							}
							while (b.TryReadFieldHeader(fieldNumber2));
						}
						else
						{
							if (a == null)
							{
								a = new ElnoRa.RequestMessage();
								ProtoReader.NoteObject(a, b);
							}
							// Any field number outside 1–18 is kept on a as extension data rather
							// than dropped, and Write appends it again.
							b.AppendExtensionData(a);
						}
					}
					else
					{
						if (a == null)
						{
							a = new ElnoRa.RequestMessage();
							ProtoReader.NoteObject(a, b);
						}
						a.x = b.ReadSingle();
					}
				}
				else
				{
					if (a == null)
					{
						a = new ElnoRa.RequestMessage();
						ProtoReader.NoteObject(a, b);
					}
					string guid = b.ReadString();
					if (guid != null)
					{
						a.guid = guid;
					}
				}
			}
			// If the input had no fields, the loop never created a, so it is built here; callers
			// therefore never receive null.
			if (a == null)
			{
				a = new ElnoRa.RequestMessage();
				ProtoReader.NoteObject(a, b);
			}
			return a;
		}
		/// <summary>
		/// Writes result, each faillist entry, ping and the nested roomlist as fields 1–4, with the
		/// same exact-type check and default skipping as the request writer.
		/// </summary>
		private static void Write(ElnoRa.ResponseMessage a, ProtoWriter b)
		{
			if (a.GetType() != typeof(ElnoRa.ResponseMessage))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.ResponseMessage), a.GetType());
			}
			string result = a.result;
			if (result != null)
			{
				if (result != "")
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, b);
					ProtoWriter.WriteString(result, b);
				}
			}
			List<string> faillist = a.faillist;
			if (faillist != null)
			{
				// Each entry goes out as its own field-2 record with no empty check, so an empty
				// string inside faillist is still written, unlike the single result string.
				foreach (string current in faillist)
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, b);
					ProtoWriter.WriteString(current, b);
				}
			}
			long ping = a.ping;
			if (ping != 0L)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Fixed64, b);
				ProtoWriter.WriteInt64(ping, b);
			}
			ElnoRa.RoomList roomlist = a.roomlist;
			// A non-null roomlist is always written as a length-delimited sub-message. With no
			// rooms, status 0 and no extension data, its body is zero bytes long.
			if (roomlist != null)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, b);
				SubItemToken token = ProtoWriter.StartSubItem(roomlist, b);
				RPCSerializer.Write(roomlist, b);
				ProtoWriter.EndSubItem(token, b);
			}
			ProtoWriter.AppendExtensionData(a, b);
		}
		/// <summary>
		/// Reads fields 1–4 into a, creating it lazily; any other field number becomes extension
		/// data.
		/// </summary>
		private static ElnoRa.ResponseMessage Read(ElnoRa.ResponseMessage a, ProtoReader b)
		{
			int field;
			while ((field = b.ReadFieldHeader()) > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (field != 3)
						{
							if (field != 4)
							{
								if (a == null)
								{
									a = new ElnoRa.ResponseMessage();
									ProtoReader.NoteObject(a, b);
								}
								b.AppendExtensionData(a);
							}
							else
							{
								if (a == null)
								{
									a = new ElnoRa.ResponseMessage();
									ProtoReader.NoteObject(a, b);
								}
								// The existing roomlist is passed to the nested Read, so repeated
								// field-4 records merge into one RoomList instead of replacing it.
								// That Read returns its argument or a new object.
								ElnoRa.ResponseMessage message = a;
								ElnoRa.RoomList roomlist = a.roomlist;
								SubItemToken token = ProtoReader.StartSubItem(b);
								ElnoRa.RoomList roomList = RPCSerializer.Read(roomlist, b);
								ProtoReader.EndSubItem(token, b);
								if (roomList != null)
								{
									message.roomlist = roomList;
								}
							}
						}
						else
						{
							if (a == null)
							{
								a = new ElnoRa.ResponseMessage();
								ProtoReader.NoteObject(a, b);
							}
							a.ping = b.ReadInt64();
						}
					}
					else
					{
						if (a == null)
						{
							a = new ElnoRa.ResponseMessage();
							ProtoReader.NoteObject(a, b);
						}
						List<string> faillist = a.faillist;
						if (faillist == null)
						{
							faillist = new List<string>();
						}
						// Adjacent field-2 records are read in one pass through
						// TryReadFieldHeader, and each string is appended in wire order.
						int fieldNumber = b.FieldNumber;
						do
						{
							faillist.Add(b.ReadString());
						}
						while (b.TryReadFieldHeader(fieldNumber));
					}
				}
				else
				{
					if (a == null)
					{
						a = new ElnoRa.ResponseMessage();
						ProtoReader.NoteObject(a, b);
					}
					string result = b.ReadString();
					if (result != null)
					{
						a.result = result;
					}
				}
			}
			if (a == null)
			{
				a = new ElnoRa.ResponseMessage();
				ProtoReader.NoteObject(a, b);
			}
			return a;
		}
		/// <summary>
		/// Writes a room as fields 1–6. waiting is only written when true, so false and absent read
		/// back the same.
		/// </summary>
		private static void Write(ElnoRa.Room a, ProtoWriter b)
		{
			if (a.GetType() != typeof(ElnoRa.Room))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.Room), a.GetType());
			}
			string guid = a.guid;
			if (guid != null)
			{
				if (guid != "")
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, b);
					ProtoWriter.WriteString(guid, b);
				}
			}
			string roomname = a.roomname;
			if (roomname != null)
			{
				if (roomname != "")
				{
					ProtoWriter.WriteFieldHeader(2, WireType.String, b);
					ProtoWriter.WriteString(roomname, b);
				}
			}
			int limitnum = a.limitnum;
			if (limitnum != 0)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
				ProtoWriter.WriteInt32(limitnum, b);
			}
			int connected = a.connected;
			if (connected != 0)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, b);
				ProtoWriter.WriteInt32(connected, b);
			}
			bool waiting = a.waiting;
			if (waiting)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
				ProtoWriter.WriteBoolean(waiting, b);
			}
			// Each otherguid entry becomes one field-6 record in list order, and empty strings are
			// included.
			List<string> otherguid = a.otherguid;
			if (otherguid != null)
			{
				foreach (string current in otherguid)
				{
					ProtoWriter.WriteFieldHeader(6, WireType.String, b);
					ProtoWriter.WriteString(current, b);
				}
			}
			ProtoWriter.AppendExtensionData(a, b);
		}
		/// <summary>
		/// Reads room fields 1–6 by number. If field 5 is absent, waiting stays as the object
		/// already holds it.
		/// </summary>
		private static ElnoRa.Room Read(ElnoRa.Room a, ProtoReader b)
		{
			int field;
			while ((field = b.ReadFieldHeader()) > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (field != 3)
						{
							if (field != 4)
							{
								if (field != 5)
								{
									if (field != 6)
									{
										if (a == null)
										{
											a = new ElnoRa.Room();
											ProtoReader.NoteObject(a, b);
										}
										b.AppendExtensionData(a);
									}
									else
									{
										if (a == null)
										{
											a = new ElnoRa.Room();
											ProtoReader.NoteObject(a, b);
										}
										List<string> otherguid = a.otherguid;
										if (otherguid == null)
										{
											otherguid = new List<string>();
										}
										int fieldNumber = b.FieldNumber;
										do
										{
											otherguid.Add(b.ReadString());
										}
										while (b.TryReadFieldHeader(fieldNumber));
									}
								}
								else
								{
									if (a == null)
									{
										a = new ElnoRa.Room();
										ProtoReader.NoteObject(a, b);
									}
									a.waiting = b.ReadBoolean();
								}
							}
							else
							{
								if (a == null)
								{
									a = new ElnoRa.Room();
									ProtoReader.NoteObject(a, b);
								}
								a.connected = b.ReadInt32();
							}
						}
						else
						{
							if (a == null)
							{
								a = new ElnoRa.Room();
								ProtoReader.NoteObject(a, b);
							}
							a.limitnum = b.ReadInt32();
						}
					}
					else
					{
						if (a == null)
						{
							a = new ElnoRa.Room();
							ProtoReader.NoteObject(a, b);
						}
						string roomname = b.ReadString();
						if (roomname != null)
						{
							a.roomname = roomname;
						}
					}
				}
				else
				{
					if (a == null)
					{
						a = new ElnoRa.Room();
						ProtoReader.NoteObject(a, b);
					}
					string guid = b.ReadString();
					if (guid != null)
					{
						a.guid = guid;
					}
				}
			}
			if (a == null)
			{
				a = new ElnoRa.Room();
				ProtoReader.NoteObject(a, b);
			}
			return a;
		}
		/// <summary>
		/// Writes each room as a length-delimited field-1 record, then status as field 2 when
		/// non-zero. For example, two rooms and status 3 produce header plus block, header plus
		/// block, then a header and the single varint byte 3.
		/// </summary>
		private static void Write(ElnoRa.RoomList a, ProtoWriter b)
		{
			if (a.GetType() != typeof(ElnoRa.RoomList))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.RoomList), a.GetType());
			}
			List<ElnoRa.Room> rooms = a.rooms;
			if (rooms != null)
			{
				foreach (ElnoRa.Room current in rooms)
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, b);
					SubItemToken token = ProtoWriter.StartSubItem(current, b);
					RPCSerializer.Write(current, b);
					ProtoWriter.EndSubItem(token, b);
				}
			}
			int status = a.status;
			if (status != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
				ProtoWriter.WriteInt32(status, b);
			}
			ProtoWriter.AppendExtensionData(a, b);
		}
		/// <summary>
		/// Reads the rooms and status of a room list. Field-1 records are gathered into a list, and
		/// each room is decoded from a fresh object.
		/// </summary>
		private static ElnoRa.RoomList Read(ElnoRa.RoomList a, ProtoReader b)
		{
			int field;
			while ((field = b.ReadFieldHeader()) > 0)
			{
				if (field != 1)
				{
					if (field != 2)
					{
						if (a == null)
						{
							a = new ElnoRa.RoomList();
							ProtoReader.NoteObject(a, b);
						}
						b.AppendExtensionData(a);
					}
					else
					{
						if (a == null)
						{
							a = new ElnoRa.RoomList();
							ProtoReader.NoteObject(a, b);
						}
						a.status = b.ReadInt32();
					}
				}
				else
				{
					if (a == null)
					{
						a = new ElnoRa.RoomList();
						ProtoReader.NoteObject(a, b);
					}
					List<ElnoRa.Room> rooms = a.rooms;
					if (rooms == null)
					{
						rooms = new List<ElnoRa.Room>();
					}
					int fieldNumber = b.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(b);
						// Starting from null makes Room's Read construct the element. The sub-item
						// token keeps that Read from running past the room's bytes into the next
						// record.
						ElnoRa.Room item = RPCSerializer.Read((ElnoRa.Room)null, b);
						ProtoReader.EndSubItem(token, b);
						rooms.Add(item);
					}
					while (b.TryReadFieldHeader(fieldNumber));
				}
			}
			if (a == null)
			{
				a = new ElnoRa.RoomList();
				ProtoReader.NoteObject(a, b);
			}
			return a;
		}
		/// <summary>
		/// Writes an RPC message as fields 1–12 in ascending order. Strings skip null and "",
		/// integers skip 0, and a non-zero ping goes out as eight fixed bytes.
		/// </summary>
		private static void Write(ElnoRa.RPCMessage a, ProtoWriter b)
		{
			if (a.GetType() != typeof(ElnoRa.RPCMessage))
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(ElnoRa.RPCMessage), a.GetType());
			}
			string source = a.source;
			if (source != null)
			{
				if (source != "")
				{
					ProtoWriter.WriteFieldHeader(1, WireType.String, b);
					ProtoWriter.WriteString(source, b);
				}
			}
			// targetLen is written independently of targets, and nothing here ties it to the
			// list's count. For example, targetLen 0 with three targets writes three field-3
			// records and no field 2.
			int targetLen = a.targetLen;
			if (targetLen != 0)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, b);
				ProtoWriter.WriteInt32(targetLen, b);
			}
			List<string> targets = a.targets;
			if (targets != null)
			{
				foreach (string current in targets)
				{
					ProtoWriter.WriteFieldHeader(3, WireType.String, b);
					ProtoWriter.WriteString(current, b);
				}
			}
			string funcname = a.funcname;
			if (funcname != null)
			{
				if (funcname != "")
				{
					ProtoWriter.WriteFieldHeader(4, WireType.String, b);
					ProtoWriter.WriteString(funcname, b);
				}
			}
			int rpcmode = a.rpcmode;
			if (rpcmode != 0)
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, b);
				ProtoWriter.WriteInt32(rpcmode, b);
			}
			string type = a.type;
			if (type != null)
			{
				if (type != "")
				{
					ProtoWriter.WriteFieldHeader(6, WireType.String, b);
					ProtoWriter.WriteString(type, b);
				}
			}
			int id = a.id;
			if (id != 0)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.Variant, b);
				ProtoWriter.WriteInt32(id, b);
			}
			string owner = a.owner;
			if (owner != null)
			{
				if (owner != "")
				{
					ProtoWriter.WriteFieldHeader(8, WireType.String, b);
					ProtoWriter.WriteString(owner, b);
				}
			}
			byte[] param = a.param;
			// Unlike the string fields, param is only null-checked, so an empty array is still
			// written as field 9 with a zero length prefix.
			if (param != null)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.String, b);
				ProtoWriter.WriteBytes(param, b);
			}
			int fromid = a.fromid;
			if (fromid != 0)
			{
				ProtoWriter.WriteFieldHeader(10, WireType.Variant, b);
				ProtoWriter.WriteInt32(fromid, b);
			}
			int toid = a.toid;
			if (toid != 0)
			{
				ProtoWriter.WriteFieldHeader(11, WireType.Variant, b);
				ProtoWriter.WriteInt32(toid, b);
			}
			long ping = a.ping;
			if (ping != 0L)
			{
				ProtoWriter.WriteFieldHeader(12, WireType.Fixed64, b);
				ProtoWriter.WriteInt64(ping, b);
			}
			// Extension data kept from an earlier read is appended last, after field 12.
			ProtoWriter.AppendExtensionData(a, b);
		}
	}
