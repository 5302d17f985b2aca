// Replacement for the JSONObject plug-in, over System.Text.Json: fields added in order, written as
// compact JSON.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    readonly JsonObject fields = new JsonObject();

    public void AddField(string name, string value) { fields[name] = value; }

    public void AddField(string name, int value) { fields[name] = value; }

    public override string ToString()
    {
        return fields.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
    }
}
