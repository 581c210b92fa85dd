// Stand-in for the Ink runtime (Ink, Ink.Runtime): reads a small part of ink's own story syntax, written from this project's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Ink.Runtime
{
    public class StoryState
    {
        private readonly Story story;
        internal int pc;
        internal readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        internal StoryState(Story story)
        {
            this.story = story;
        }

        // {"knot": name or null when ended, "line": offset in the knot, "variables": {name: ink literal}}
        public string ToJson()
        {
            KeyValuePair<string, int> at = story.knots.Where(k => k.Value <= pc).OrderBy(k => k.Value).LastOrDefault();
            string knot = pc < 0 ? null : at.Key;
            JsonObject vars = new JsonObject();
            foreach (KeyValuePair<string, object> kv in variables)
            {
                vars[kv.Key] = Story.Literal(kv.Value);
            }
            JsonObject root = new JsonObject { ["knot"] = knot, ["line"] = knot == null ? 0 : pc - at.Value, ["variables"] = vars };
            return root.ToJsonString();
        }

        public void LoadJson(string json)
        {
            JsonNode root = JsonNode.Parse(json);
            string knot = (string)root["knot"];
            int start = -1;
            if (knot != null && !story.knots.TryGetValue(knot, out start))
            {
                throw new Exception("Saved state names an unknown knot '" + knot + "'.");
            }
            pc = knot == null ? -1 : start + (int)root["line"];
            variables.Clear();
            foreach (KeyValuePair<string, JsonNode> kv in root["variables"].AsObject())
            {
                variables[kv.Key] = Story.ParseValue((string)kv.Value);
            }
        }
    }
}
