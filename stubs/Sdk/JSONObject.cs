// Replacement for the JSON object library the game reads its data tables with, written from the
// game's calls; the parsing is handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public long i;
    public float f;

    public JSONObject(string text)
    {
        using (JsonDocument doc = JsonDocument.Parse(text))
        {
            Read(doc.RootElement);
        }
    }

    JSONObject(JsonElement element) { Read(element); }

    void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    keys.Add(p.Name);
                    list.Add(new JSONObject(p.Value));
                }
                break;
            case JsonValueKind.Array:
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(new JSONObject(item));
                }
                break;
            case JsonValueKind.String:
                str = e.GetString();
                break;
            case JsonValueKind.Number:
                double d = e.GetDouble();
                f = (float)d;
                i = (long)d;
                break;
        }
    }

    public int Count { get { return list.Count; } }

    public JSONObject this[int index] { get { return list[index]; } }

    /// <summary>The named field of an object, or null when absent.</summary>
    public JSONObject GetField(string name)
    {
        int index = keys.IndexOf(name);
        return index < 0 ? null : list[index];
    }

    public static implicit operator bool(JSONObject o) { return o != null; }
}
