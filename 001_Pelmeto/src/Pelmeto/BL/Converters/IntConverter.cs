using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Pelmeto.BL.Converters
{
	/// <summary>
	/// Reads an int that the service may send as a number, a decimal, a string or null.
	/// Text that is no number, and null, give 0.
	/// </summary>
	public class IntConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(int) || objectType == typeof(int?);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return objectType == typeof(int?) ? (object)null : 0;
			double result;
			if (double.TryParse(Convert.ToString(reader.Value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
				return (int)result;
			return 0;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteValue(value);
		}
	}
}
