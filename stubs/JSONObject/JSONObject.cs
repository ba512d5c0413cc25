// Stand-in for the JSONObject library: builds an object or a list, handing on to Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    JToken token;

    public void AddField(string name, string value)
    {
        Fields()[name] = value;
    }

    public void AddField(string name, JSONObject value)
    {
        Fields()[name] = value.token;
    }

    public void Add(JSONObject value)
    {
        ((JArray)(token ?? (token = new JArray()))).Add(value.token);
    }

    JObject Fields()
    {
        return (JObject)(token ?? (token = new JObject()));
    }

    /// <summary>Compact JSON.</summary>
    public override string ToString()
    {
        return token == null ? "{}" : token.ToString(Formatting.None);
    }
}
