// Stand-in for JsonFx's JsonReader (namespace JsonFx.Json): reads JSON into public fields and properties,
// names matched case-sensitively; hands on to System.Text.Json.
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T Deserialize<T>(string value)
		{
			return JsonSerializer.Deserialize<T>(value, options);
		}
	}
}
