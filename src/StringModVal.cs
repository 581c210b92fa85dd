using System.Collections.Generic;

namespace Architecture
{
    /// <summary>
    /// A string value that other code holds under a named entry and releases again. The modified
    /// value is what the entries hold, joined in the order they were added; empty when none.
    /// </summary>
    public class StringModVal
    {
        private readonly List<KeyValuePair<string, string>> _modifiers = new List<KeyValuePair<string, string>>();

        public void AddModifier(string key, string value)
        {
            this.RemoveModifier(key);
            this._modifiers.Add(new KeyValuePair<string, string>(key, value));
        }

        public void RemoveModifier(string key) => this._modifiers.RemoveAll(e => e.Key == key);

        public string GetModifiedValue() => string.Concat(this._modifiers.ConvertAll(e => e.Value));
    }
}
