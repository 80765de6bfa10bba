// Stand-in for the Unity engine: JsonUtility over System.Text.Json (public fields, as Unity reads them).
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, sOptions); }
    }
}
