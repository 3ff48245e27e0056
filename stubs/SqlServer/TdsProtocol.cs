// Stand-in for Microsoft SQL Server, for this project's tests and example.
// The TDS 7.4 wire format (public MS-TDS specification): packets, the tokens the server sends, and the
// typed values that clients send in RPC parameters and bulk-load rows.
using System.Buffers.Binary;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>
/// TdsConnection cuts outgoing messages into packets and joins incoming packets into whole
/// messages. TdsReader walks a client message field by field and decodes TYPE_INFO and values into
/// the long, double, decimal, string and byte[] forms that SqlType.ToStorage takes. TdsWriter
/// builds a reply's token stream from SqlType and the CLR values of SqlType.FromStorage, and
/// TdsConnection.WriteMessage then sends it.
/// </summary>
static class Tds
{
    // message types
    public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, BulkLoad = 7, TransactionManager = 14, Login7 = 16, PreLogin = 18;
    // tokens
    public const byte ColMetadata = 0x81, Row = 0xD1, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF, Error = 0xAA, Info = 0xAB,
        EnvChange = 0xE3, LoginAck = 0xAD, ReturnStatus = 0x79;
    // DONE status bits and current-command values
    public const ushort DoneMore = 0x01, DoneError = 0x02, DoneInTransaction = 0x04, DoneCount = 0x10, DoneAttention = 0x20;
    public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
    /// <summary>SQL_Latin1_General_CP1_CI_AS as the 5-byte collation of character columns.</summary>
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
}

/// <summary>Reads whole messages (one or more packets up to the EOM bit) and writes replies as packets.</summary>
sealed class TdsConnection
{
    readonly Stream _net;
    public int PacketSize = 4096;

    public TdsConnection(Stream net) { _net = net; }

    /// <summary>Returns null when the client has closed the connection.</summary>
    public (byte Type, byte Status, byte[] Data)? ReadMessage()
    {
        var body = new MemoryStream();
        var header = new byte[8];
        byte type = 0, firstStatus = 0;
        bool first = true;
        while (true)
        {
            if (!ReadExactly(header, 8)) return null;
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            var payload = new byte[length - 8];
            if (!ReadExactly(payload, payload.Length)) return null;
            if (first) { type = header[0]; firstStatus = header[1]; first = false; }
            body.Write(payload);
            if ((header[1] & 0x01) != 0) return (type, firstStatus, body.ToArray());
        }
    }

    bool ReadExactly(byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = _net.Read(buffer, read, count - read);
            if (n <= 0) return false;
            read += n;
        }
        return true;
    }

    public void WriteMessage(byte type, byte[] data)
    {
        int chunk = PacketSize - 8, offset = 0;
        byte packetId = 1;
        var packet = new byte[PacketSize];
        do
        {
            int n = Math.Min(chunk, data.Length - offset);
            bool last = offset + n >= data.Length;
            packet[0] = type; packet[1] = (byte)(last ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)(n + 8));
            // The SPID field of every packet header is always 0 here, whereas SQL Server puts the
            // session's process id there.
            packet[4] = 0; packet[5] = 0; packet[6] = packetId++; packet[7] = 0;
            Buffer.BlockCopy(data, offset, packet, 8, n);
            _net.Write(packet, 0, n + 8);
            offset += n;
        } while (offset < data.Length);
        _net.Flush();
    }
}

/// <summary>A column of a result set as the server describes it.</summary>
sealed class ResultColumn
{
    public string Name;
    public SqlType Type;
    public bool IsIdentity;
    public ResultColumn(string name, SqlType type, bool identity = false) { Name = name; Type = type; IsIdentity = identity; }
}

/// <summary>Builds the token stream of one reply.</summary>
sealed class TdsWriter
{
    readonly MemoryStream _ms = new();

    public byte[] ToArray() => _ms.ToArray();
    public long Length => _ms.Length;

    public void Byte(byte b) => _ms.WriteByte(b);
    public void Bytes(byte[] b) => _ms.Write(b, 0, b.Length);
    public void UShort(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, (ushort)v); _ms.Write(s); }
    public void Int(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); _ms.Write(s); }
    public void UInt(uint v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(s, v); _ms.Write(s); }
    public void Long(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); _ms.Write(s); }
    public void BVarChar(string s) { s ??= ""; Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { s ??= ""; UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    /// <summary>Writes a token whose body starts with a USHORT length.</summary>
    void Sized(byte token, Action<TdsWriter> body)
    {
        var inner = new TdsWriter();
        body(inner);
        var data = inner.ToArray();
        Byte(token); UShort(data.Length); Bytes(data);
    }

    public void EnvChange(byte type, string newValue, string oldValue) =>
        Sized(Tds.EnvChange, w => { w.Byte(type); w.BVarChar(newValue); w.BVarChar(oldValue); });

    public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue) =>
        Sized(Tds.EnvChange, w =>
        {
            w.Byte(type);
            w.Byte((byte)(newValue?.Length ?? 0)); if (newValue != null) w.Bytes(newValue);
            w.Byte((byte)(oldValue?.Length ?? 0)); if (oldValue != null) w.Bytes(oldValue);
        });

    public void LoginAck() =>
        Sized(Tds.LoginAck, w =>
        {
            w.Byte(1);
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.BVarChar("Microsoft SQL Server");
            w.Bytes(new byte[] { 16, 0, 0x07, 0xD0 });
        });

    public void Message(bool error, int number, byte state, byte severity, string text, string server) =>
        Sized(error ? Tds.Error : Tds.Info, w =>
        {
            w.Int(number); w.Byte(state); w.Byte(severity);
            // The line number is always 1 and the procedure name always empty, unlike SQL Server,
            // which reports the line and procedure where the message arose.
            w.UsVarChar(text); w.BVarChar(server); w.BVarChar(""); w.Int(1);
        });

    public void Done(byte token, ushort status, ushort curCmd, long count)
    {
        Byte(token); UShort(status); UShort(curCmd); Long(count);
    }

    public void ReturnStatus(int value) { Byte(Tds.ReturnStatus); Int(value); }

    public void ColMetadata(IList<ResultColumn> columns)
    {
        Byte(Tds.ColMetadata);
        UShort(columns.Count);
        foreach (var c in columns)
        {
            Int(c.Type.Kind == SqlKind.Timestamp ? 80 : 0);
            // Every column is reported nullable and updatable whatever its definition, whereas SQL
            // Server sets these flags from the real column.
            UShort(0x0001 | 0x0008 | (c.IsIdentity ? 0x0010 : 0));    // nullable, read/write, identity
            TypeInfo(c.Type);
            BVarChar(c.Name);
        }
    }

    /// <summary>
    /// Text, ntext, xml and image columns are sent with a PLP length as nvarchar(max) or
    /// varbinary(max), not as the TEXT, NTEXT, XML and IMAGE types SQL Server sends for them.
    /// </summary>
    static bool IsPlp(SqlType t) => t.IsString ? (t.Length < 0 || t.Length > 4000 || t.Kind is SqlKind.Text or SqlKind.NText or SqlKind.Xml)
        : (t.Kind == SqlKind.Image || (t.Kind == SqlKind.VarBinary && (t.Length < 0 || t.Length > 8000)));

    void TypeInfo(SqlType t)
    {
        switch (t.Kind)
        {
            case SqlKind.TinyInt: Byte(0x26); Byte(1); return;
            case SqlKind.SmallInt: Byte(0x26); Byte(2); return;
            case SqlKind.Int: Byte(0x26); Byte(4); return;
            case SqlKind.BigInt: Byte(0x26); Byte(8); return;
            case SqlKind.Bit: Byte(0x68); Byte(1); return;
            case SqlKind.Real: Byte(0x6D); Byte(4); return;
            case SqlKind.Float: Byte(0x6D); Byte(8); return;
            case SqlKind.SmallMoney: Byte(0x6E); Byte(4); return;
            case SqlKind.Money: Byte(0x6E); Byte(8); return;
            case SqlKind.Decimal: Byte(0x6A); Byte(17); Byte(t.Precision == 0 ? (byte)38 : t.Precision); Byte(t.Scale); return;
            case SqlKind.SmallDateTime: Byte(0x6F); Byte(4); return;
            // datetime2 goes out as an 8-byte datetime, so clients see datetime with 1/300-second
            // precision rather than SQL Server's datetime2 type.
            case SqlKind.DateTime: case SqlKind.DateTime2: Byte(0x6F); Byte(8); return;
            case SqlKind.Date: Byte(0x28); return;
            case SqlKind.UniqueIdentifier: Byte(0x24); Byte(16); return;
            case SqlKind.Timestamp: case SqlKind.Binary: Byte(0xAD); UShort(Math.Max(1, t.Length)); return;
        }
        if (t.IsString)
        {
            // Every string kind, including char, varchar and nchar, goes out as nvarchar with
            // UTF-16 data, whereas SQL Server sends each as its own type, with char and varchar in
            // single bytes.
            Byte(0xE7); UShort(IsPlp(t) ? 0xFFFF : Math.Max(1, t.Length) * 2); Bytes(Tds.Collation);
            return;
        }
        Byte(0xA5); UShort(IsPlp(t) ? 0xFFFF : Math.Max(1, t.Length));
    }

    public void Row(IList<ResultColumn> columns, object[] values)
    {
        Byte(Tds.Row);
        for (int i = 0; i < columns.Count; i++) Value(columns[i].Type, values[i]);
    }

    /// <summary>Writes one value (a CLR value of the type's FromStorage form, or null).</summary>
    void Value(SqlType t, object v)
    {
        switch (t.Kind)
        {
            case SqlKind.TinyInt: if (v == null) Byte(0); else { Byte(1); Byte((byte)v); } return;
            case SqlKind.SmallInt: if (v == null) Byte(0); else { Byte(2); UShort((short)v); } return;
            case SqlKind.Int: if (v == null) Byte(0); else { Byte(4); Int((int)v); } return;
            case SqlKind.BigInt: if (v == null) Byte(0); else { Byte(8); Long((long)v); } return;
            case SqlKind.Bit: if (v == null) Byte(0); else { Byte(1); Byte((bool)v ? (byte)1 : (byte)0); } return;
            case SqlKind.Real: if (v == null) Byte(0); else { Byte(4); Int(BitConverter.SingleToInt32Bits((float)v)); } return;
            case SqlKind.Float: if (v == null) Byte(0); else { Byte(8); Long(BitConverter.DoubleToInt64Bits((double)v)); } return;
            case SqlKind.SmallMoney: if (v == null) Byte(0); else { Byte(4); Int((int)decimal.Round((decimal)v * 10000m)); } return;
            case SqlKind.Money:
                if (v == null) { Byte(0); return; }
                long money = (long)decimal.Round((decimal)v * 10000m);
                Byte(8); Int((int)(money >> 32)); UInt((uint)money);
                return;
            case SqlKind.Decimal:
                if (v == null) { Byte(0); return; }
                decimal d = (decimal)v;
                decimal unscaled = decimal.Truncate(Math.Abs(d) * Pow10(t.Scale));
                int[] bits = decimal.GetBits(unscaled);
                Byte(17); Byte(d < 0 ? (byte)0 : (byte)1);
                Int(bits[0]); Int(bits[1]); Int(bits[2]); Int(0);
                return;
            case SqlKind.SmallDateTime:
                if (v == null) { Byte(0); return; }
                var sdt = (DateTime)v;
                Byte(4); UShort((sdt.Date - new DateTime(1900, 1, 1)).Days); UShort((int)sdt.TimeOfDay.TotalMinutes);
                return;
            case SqlKind.DateTime: case SqlKind.DateTime2:
                if (v == null) { Byte(0); return; }
                var dt = (DateTime)v;
                Byte(8); Int((dt.Date - new DateTime(1900, 1, 1)).Days);
                UInt((uint)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond, MidpointRounding.AwayFromZero));
                return;
            case SqlKind.Date:
                if (v == null) { Byte(0); return; }
                int days = (((DateTime)v).Date - DateTime.MinValue).Days;
                Byte(3); Byte((byte)days); Byte((byte)(days >> 8)); Byte((byte)(days >> 16));
                return;
            case SqlKind.UniqueIdentifier:
                if (v == null) Byte(0); else { Byte(16); Bytes(((Guid)v).ToByteArray()); }
                return;
        }
        byte[] data = v == null ? null : t.IsString ? Encoding.Unicode.GetBytes((string)v) : (byte[])v;
        if (IsPlp(t))
        {
            if (data == null) { Long(-1); return; }
            Long(data.Length);
            if (data.Length > 0) { Int(data.Length); Bytes(data); }
            Int(0);
            return;
        }
        if (data == null) { UShort(0xFFFF); return; }
        UShort(data.Length); Bytes(data);
    }

    static decimal Pow10(int n) { decimal p = 1; for (int i = 0; i < n; i++) p *= 10; return p; }
}

/// <summary>Reads the fields of a client message.</summary>
sealed class TdsReader
{
    readonly byte[] _data;
    public int Pos;

    public TdsReader(byte[] data, int pos = 0) { _data = data; Pos = pos; }

    public bool AtEnd => Pos >= _data.Length;
    public byte Byte() => _data[Pos++];
    public byte Peek() => _data[Pos];
    public ushort UShort() { var v = BinaryPrimitives.ReadUInt16LittleEndian(_data.AsSpan(Pos)); Pos += 2; return v; }
    public int Int() { var v = BinaryPrimitives.ReadInt32LittleEndian(_data.AsSpan(Pos)); Pos += 4; return v; }
    public uint UInt() { var v = BinaryPrimitives.ReadUInt32LittleEndian(_data.AsSpan(Pos)); Pos += 4; return v; }
    public long Long() { var v = BinaryPrimitives.ReadInt64LittleEndian(_data.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var b = _data.AsSpan(Pos, n).ToArray(); Pos += n; return b; }
    public string Unicode(int chars) { var s = Encoding.Unicode.GetString(_data, Pos, chars * 2); Pos += chars * 2; return s; }
    public string BVarChar() => Unicode(Byte());
    public string UsVarChar() => Unicode(UShort());

    /// <summary>Skips the ALL_HEADERS block at the start of a batch, RPC or transaction-manager request.</summary>
    public void SkipAllHeaders() { int total = BinaryPrimitives.ReadInt32LittleEndian(_data.AsSpan(Pos)); Pos += total; }

    /// <summary>Reads a TYPE_INFO as sent in RPC parameters and bulk-load column metadata.</summary>
    public TypeInfo ReadTypeInfo()
    {
        var ti = new TypeInfo { Type = Byte() };
        switch (ti.Type)
        {
            case 0x30: ti.Fixed = 1; ti.SqlType = new(SqlKind.TinyInt); break;
            case 0x32: ti.Fixed = 1; ti.SqlType = SqlType.Bit; break;
            case 0x34: ti.Fixed = 2; ti.SqlType = new(SqlKind.SmallInt); break;
            case 0x38: ti.Fixed = 4; ti.SqlType = SqlType.Int; break;
            case 0x7F: ti.Fixed = 8; ti.SqlType = SqlType.BigInt; break;
            case 0x3B: ti.Fixed = 4; ti.SqlType = new(SqlKind.Real); break;
            case 0x3E: ti.Fixed = 8; ti.SqlType = SqlType.Float; break;
            case 0x3C: ti.Fixed = 8; ti.SqlType = SqlType.Money; break;
            case 0x7A: ti.Fixed = 4; ti.SqlType = new(SqlKind.SmallMoney); break;
            case 0x3D: ti.Fixed = 8; ti.SqlType = SqlType.DateTime; break;
            case 0x3A: ti.Fixed = 4; ti.SqlType = new(SqlKind.SmallDateTime); break;
            case 0x1F: ti.Fixed = 0; ti.SqlType = SqlType.Int; break;
            case 0x26:
                ti.MaxLen = Byte();
                ti.SqlType = ti.MaxLen switch { 1 => new(SqlKind.TinyInt), 2 => new(SqlKind.SmallInt), 8 => SqlType.BigInt, _ => SqlType.Int };
                break;
            case 0x68: ti.MaxLen = Byte(); ti.SqlType = SqlType.Bit; break;
            case 0x6D: ti.MaxLen = Byte(); ti.SqlType = ti.MaxLen == 4 ? new(SqlKind.Real) : SqlType.Float; break;
            case 0x6E: ti.MaxLen = Byte(); ti.SqlType = ti.MaxLen == 4 ? new(SqlKind.SmallMoney) : SqlType.Money; break;
            case 0x6F: ti.MaxLen = Byte(); ti.SqlType = ti.MaxLen == 4 ? new(SqlKind.SmallDateTime) : SqlType.DateTime; break;
            case 0x24: ti.MaxLen = Byte(); ti.SqlType = SqlType.Guid; break;
            case 0x6A: case 0x6C: case 0x37: case 0x3F:
                ti.MaxLen = Byte(); ti.Precision = Byte(); ti.Scale = Byte();
                ti.SqlType = new(SqlKind.Decimal, 0, ti.Precision, ti.Scale);
                break;
            case 0x28: ti.SqlType = SqlType.Date; break;
            case 0x29: case 0x2A: case 0x2B: ti.Scale = Byte(); ti.SqlType = new(SqlKind.DateTime2); break;
            case 0xA5: case 0xAD:
                ti.MaxLen = UShort(); ti.Plp = ti.MaxLen == 0xFFFF;
                ti.SqlType = new(ti.Type == 0xAD ? SqlKind.Binary : SqlKind.VarBinary, ti.Plp ? -1 : ti.MaxLen);
                break;
            case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                ti.MaxLen = UShort(); Bytes(5); ti.Plp = ti.MaxLen == 0xFFFF;
                bool unicode = ti.Type is 0xE7 or 0xEF;
                ti.SqlType = new(unicode ? SqlKind.NVarChar : SqlKind.VarChar, ti.Plp ? -1 : unicode ? ti.MaxLen / 2 : ti.MaxLen);
                break;
            case 0x23: case 0x63: case 0x22:
                ti.MaxLen = Int(); if (ti.Type != 0x22) Bytes(5);
                ti.LongLen = true;
                ti.SqlType = new(ti.Type == 0x22 ? SqlKind.Image : ti.Type == 0x63 ? SqlKind.NText : SqlKind.Text, -1);
                break;
            case 0xF1:
                if (Byte() != 0) { BVarChar(); BVarChar(); UsVarChar(); }
                ti.Plp = true; ti.SqlType = new(SqlKind.Xml, -1);
                break;
            default:
                throw new TdsError(8016, $"The SQL Server stand-in does not support parameter data type 0x{ti.Type:X2}.");
        }
        return ti;
    }

    /// <summary>Reads a value of the given TYPE_INFO. inRow: a bulk-load ROW, where text/ntext/image carry a text pointer.</summary>
    public object ReadValue(TypeInfo ti, bool inRow = false)
    {
        byte[] raw;
        if (ti.Fixed >= 0) raw = Bytes(ti.Fixed);
        else if (ti.Plp) raw = ReadPlp();
        else if (ti.LongLen)
        {
            if (inRow) { int ptr = Byte(); if (ptr == 0) return null; Bytes(ptr); Bytes(8); }
            int n = Int(); if (n == -1) return null;
            raw = Bytes(n);
        }
        else if (ti.Type is 0xA5 or 0xAD or 0xA7 or 0xAF or 0xE7 or 0xEF)
        {
            int n = UShort(); if (n == 0xFFFF) return null;
            raw = Bytes(n);
        }
        else
        {
            int n = Byte(); if (n == 0) return null;
            raw = Bytes(n);
        }
        if (raw == null) return null;
        return Decode(ti, raw);
    }

    byte[] ReadPlp()
    {
        long total = Long();
        if (total == -1) return null;
        var ms = new MemoryStream();
        while (true) { int n = Int(); if (n == 0) break; ms.Write(Bytes(n)); }
        return ms.ToArray();
    }

    static object Decode(TypeInfo ti, byte[] b)
    {
        var s = b.AsSpan();
        switch (ti.SqlType.Kind)
        {
            case SqlKind.TinyInt: return (long)b[0];
            case SqlKind.SmallInt: return (long)BinaryPrimitives.ReadInt16LittleEndian(s);
            case SqlKind.Int: return b.Length == 0 ? null : (long)BinaryPrimitives.ReadInt32LittleEndian(s);
            case SqlKind.BigInt: return BinaryPrimitives.ReadInt64LittleEndian(s);
            case SqlKind.Bit: return b[0] != 0;
            case SqlKind.Real: return (double)BitConverter.Int32BitsToSingle(BinaryPrimitives.ReadInt32LittleEndian(s));
            case SqlKind.Float: return BitConverter.Int64BitsToDouble(BinaryPrimitives.ReadInt64LittleEndian(s));
            case SqlKind.SmallMoney: return BinaryPrimitives.ReadInt32LittleEndian(s) / 10000m;
            case SqlKind.Money:
                long m = ((long)BinaryPrimitives.ReadInt32LittleEndian(s) << 32) | BinaryPrimitives.ReadUInt32LittleEndian(s[4..]);
                return m / 10000m;
            case SqlKind.Decimal:
                var mag = new BigInteger(s[1..], isUnsigned: true, isBigEndian: false);
                if (b[0] == 0) mag = -mag;
                var scaled = (decimal)mag;
                for (int i = 0; i < ti.Scale; i++) scaled /= 10;
                return scaled;
            case SqlKind.SmallDateTime:
                return new DateTime(1900, 1, 1).AddDays(BinaryPrimitives.ReadUInt16LittleEndian(s)).AddMinutes(BinaryPrimitives.ReadUInt16LittleEndian(s[2..]));
            case SqlKind.DateTime:
                int days = BinaryPrimitives.ReadInt32LittleEndian(s);
                uint t300 = BinaryPrimitives.ReadUInt32LittleEndian(s[4..]);
                return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(t300 / 0.3, MidpointRounding.AwayFromZero));
            case SqlKind.Date:
                return DateTime.MinValue.AddDays(b[0] | (b[1] << 8) | (b[2] << 16));
            case SqlKind.DateTime2:
                // A time value is read and then given back as null, unlike SQL Server, which keeps
                // it.
                if (ti.Type == 0x29) return null;
                // For datetimeoffset the two trailing offset bytes are skipped and the time part
                // is returned without its offset, unlike SQL Server, which keeps the offset.
                int timeLen = b.Length - 3 - (ti.Type == 0x2B ? 2 : 0);
                long units = 0;
                for (int i = timeLen - 1; i >= 0; i--) units = (units << 8) | b[i];
                for (int i = ti.Scale; i < 7; i++) units *= 10;
                int d2 = b[timeLen] | (b[timeLen + 1] << 8) | (b[timeLen + 2] << 16);
                return DateTime.MinValue.AddDays(d2).AddTicks(units);
            case SqlKind.UniqueIdentifier: return new Guid(b);
        }
        // Non-Unicode text is decoded as Latin-1, which differs from code page 1252 of the
        // collation in bytes 0x80 to 0x9F, so characters such as the euro sign come out
        // differently than in SQL Server.
        if (ti.SqlType.IsString)
            return ti.SqlType.IsUnicode ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
        return b;
    }
}

sealed class TypeInfo
{
    public byte Type;
    public int Fixed = -1;
    public int MaxLen;
    public byte Precision, Scale;
    public bool Plp, LongLen;
    public SqlType SqlType;
}
