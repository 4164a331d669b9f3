// Stand-in for Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes): plain values, no obscuring.
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[JsonConverter(typeof(ObscuredConverter))]
	public struct ObscuredInt
	{
		private int _value;
		/// <summary>
		/// Reads never check for tampering in this stub; the library's obscured types can report a
		/// changed value to its ObscuredCheatingDetector when that detector is running.
		/// </summary>
		public static implicit operator ObscuredInt(int value) { ObscuredInt o; o._value = value; return o; }
		public static implicit operator int(ObscuredInt o) { return o._value; }
		public override string ToString() { return _value.ToString(); }
	}

	[JsonConverter(typeof(ObscuredConverter))]
	public struct ObscuredLong
	{
		private long _value;
		public static implicit operator ObscuredLong(long value) { ObscuredLong o; o._value = value; return o; }
		public static implicit operator long(ObscuredLong o) { return o._value; }
		public override string ToString() { return _value.ToString(); }
	}

	[JsonConverter(typeof(ObscuredConverter))]
	public struct ObscuredBool
	{
		private bool _value;
		public static implicit operator ObscuredBool(bool value) { ObscuredBool o; o._value = value; return o; }
		public static implicit operator bool(ObscuredBool o) { return o._value; }
		public override string ToString() { return _value.ToString(); }
	}

	[JsonConverter(typeof(ObscuredConverter))]
	public sealed class ObscuredString
	{
		private readonly string _value;
		private ObscuredString(string value) { _value = value; }
		public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString(value); }
		public static implicit operator string(ObscuredString o) { return o == null ? null : o._value; }
		public override string ToString() { return _value; }
	}

	// Writes and reads an obscured value as its plain JSON value.
	internal class ObscuredConverter : JsonConverter
	{
		public override bool CanConvert(System.Type t)
		{
			return t == typeof(ObscuredInt) || t == typeof(ObscuredLong) || t == typeof(ObscuredBool) || t == typeof(ObscuredString);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			if (value is ObscuredInt i) writer.WriteValue((int)i);
			else if (value is ObscuredLong l) writer.WriteValue((long)l);
			else if (value is ObscuredBool b) writer.WriteValue((bool)b);
			else writer.WriteValue((string)(ObscuredString)value);
		}

		public override object ReadJson(JsonReader reader, System.Type t, object existing, JsonSerializer serializer)
		{
			if (t == typeof(ObscuredInt)) return (ObscuredInt)serializer.Deserialize<int>(reader);
			if (t == typeof(ObscuredLong)) return (ObscuredLong)serializer.Deserialize<long>(reader);
			if (t == typeof(ObscuredBool)) return (ObscuredBool)serializer.Deserialize<bool>(reader);
			return (ObscuredString)serializer.Deserialize<string>(reader);
		}
	}
}
