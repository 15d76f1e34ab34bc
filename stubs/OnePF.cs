// Stand-in for OnePF's JSON helper: setting serialized parses a JSON object with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace OnePF
{
    public class JSON
    {
        public Dictionary<string, object> fields = new Dictionary<string, object>();

        public string serialized
        {
            set { fields = JsonSerializer.Deserialize<Dictionary<string, object>>(value); }
        }
    }
}
