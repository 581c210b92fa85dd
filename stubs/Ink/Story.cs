// Stand-in for the Ink runtime (Ink, Ink.Runtime): reads a small part of ink's own story syntax, written from this project's calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ink.Runtime
{
    public delegate void VariableObserver(string variableName, object newValue);

    public class Story
    {
        internal readonly List<Instruction> code = new List<Instruction>();
        internal readonly Dictionary<string, int> knots = new Dictionary<string, int>();
        private readonly Dictionary<string, VariableObserver> observers = new Dictionary<string, VariableObserver>();

        public event ErrorHandler onError;
        public StoryState state { get; }
        public List<string> currentTags { get; private set; } = new List<string>();

        /// <summary>
        /// This stub parses ink source text, unlike the Ink runtime, whose constructor takes the
        /// story in ink's JSON format.
        /// </summary>
        public Story(string text)
        {
            state = new StoryState(this);
            knots[""] = 0;
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("//"))
                {
                    continue;
                }
                if (line.StartsWith("VAR "))
                {
                    Instruction decl = ParseAssignment(line.Substring(4));
                    state.variables[decl.Text] = decl.Value;
                }
                else if (line.StartsWith("=="))
                {
                    code.Add(new Instruction { Kind = Kind.End });
                    knots[line.Trim('=', ' ', '\t')] = code.Count;
                }
                else if (line.StartsWith("~"))
                {
                    code.Add(ParseAssignment(line.Substring(1)));
                }
                else if (line.StartsWith("->"))
                {
                    code.Add(new Instruction { Kind = Kind.Divert, Target = line.Substring(2).Trim() });
                }
                else if (line[0] == '*' || line[0] == '+')
                {
                    code.Add(ParseChoice(line.TrimStart('*', '+', ' ', '\t')));
                }
                else
                {
                    string[] parts = line.Split('#');
                    Instruction ins = new Instruction { Text = parts[0].Trim() };
                    ins.Kind = ins.Text.Length == 0 ? Kind.Tags : Kind.Text;
                    ins.Tags.AddRange(parts.Skip(1).Select(t => t.Trim()).Where(t => t.Length > 0));
                    code.Add(ins);
                }
            }
            code.Add(new Instruction { Kind = Kind.End });
        }

        public bool canContinue
        {
            get
            {
                Kind kind = Scan(state.pc, out int _);
                return kind == Kind.Text || kind == Kind.Assign || kind == Kind.Divert;
            }
        }

        public List<Choice> currentChoices
        {
            get
            {
                List<Choice> list = new List<Choice>();
                if (Scan(state.pc, out int first) != Kind.Choice)
                {
                    return list;
                }
                int after = first;
                while (code[after].Kind == Kind.Choice)
                {
                    after++;
                }
                for (int i = first; i < after; i++)
                {
                    list.Add(new Choice { text = code[i].Text, index = i - first, target = code[i].Target, after = after });
                }
                return list;
            }
        }

        /// <summary>
        /// At a choice or at the end, this stub returns an empty string, where the Ink runtime
        /// throws and expects callers to check canContinue first.
        /// </summary>
        public string Continue()
        {
            List<string> tags = new List<string>();
            currentTags = tags;
            while (state.pc >= 0)
            {
                Instruction ins = code[state.pc];
                switch (ins.Kind)
                {
                    case Kind.Text:
                        tags.AddRange(ins.Tags);
                        state.pc++;
                        return ins.Text + "\n";
                    case Kind.Tags:
                        tags.AddRange(ins.Tags);
                        state.pc++;
                        break;
                    case Kind.Assign:
                        state.pc++;
                        SetVariable(ins.Text, ins.Value);
                        break;
                    case Kind.Divert:
                        if (!Resolve(ins.Target, out int to))
                        {
                            Error("Divert to an unknown knot '" + ins.Target + "'.");
                            to = -1;
                        }
                        state.pc = to;
                        break;
                    case Kind.Choice:
                        return "";
                    default:
                        state.pc = -1;
                        break;
                }
            }
            return "";
        }

        public void ChooseChoiceIndex(int index)
        {
            List<Choice> choices = currentChoices;
            if (index < 0 || index >= choices.Count)
            {
                Error("Choice index " + index + " is out of range (" + choices.Count + " choices).");
                return;
            }
            int to = choices[index].after;
            if (choices[index].target != null && !Resolve(choices[index].target, out to))
            {
                Error("Choice leads to an unknown knot '" + choices[index].target + "'.");
                return;
            }
            state.pc = to;
        }

        public void ChoosePathString(string path)
        {
            if (path == null || !knots.TryGetValue(path, out int start))
            {
                Error("Unknown knot '" + path + "' in ChoosePathString.");
                return;
            }
            state.pc = start;
            currentTags = new List<string>();
        }

        public void ObserveVariable(string variableName, VariableObserver observer)
        {
            if (variableName == null || !state.variables.ContainsKey(variableName))
            {
                throw new Exception("Cannot observe variable '" + variableName + "': it was not declared with VAR.");
            }
            observers.TryGetValue(variableName, out VariableObserver existing);
            observers[variableName] = existing + observer;
        }

        private void SetVariable(string name, object value)
        {
            state.variables[name] = value;
            if (observers.TryGetValue(name, out VariableObserver observer))
            {
                observer(name, value);
            }
        }

        // Looks ahead without side effects: skips tag-only lines, follows known diverts, stops at anything else.
        private Kind Scan(int pc, out int stop)
        {
            for (int steps = 0; pc >= 0 && steps <= code.Count; steps++)
            {
                Instruction ins = code[pc];
                if (ins.Kind == Kind.Tags)
                {
                    pc++;
                }
                else if (ins.Kind != Kind.Divert || !Resolve(ins.Target, out pc))
                {
                    stop = pc;
                    return ins.Kind;
                }
            }
            stop = -1;
            return Kind.End;
        }

        private bool Resolve(string target, out int pc)
        {
            pc = -1;
            return target == "END" || target == "DONE" || knots.TryGetValue(target, out pc);
        }

        private void Error(string message)
        {
            if (onError == null)
            {
                throw new Exception(message);
            }
            onError(message, ErrorType.Error);
        }

        private static Instruction ParseAssignment(string text)
        {
            int eq = text.IndexOf('=');
            return new Instruction { Kind = Kind.Assign, Text = text.Substring(0, eq).Trim(), Value = ParseValue(text.Substring(eq + 1).Trim()) };
        }

        private static Instruction ParseChoice(string body)
        {
            Instruction ins = new Instruction { Kind = Kind.Choice };
            int arrow = body.IndexOf("->");
            if (arrow >= 0)
            {
                ins.Target = body.Substring(arrow + 2).Trim();
                body = body.Substring(0, arrow);
            }
            int open = body.IndexOf('[');
            int close = body.IndexOf(']');
            // Only the text inside the brackets becomes the choice text here. In ink, text before
            // the brackets shows in the choice too.
            ins.Text = (open >= 0 && close > open ? body.Substring(open + 1, close - open - 1) : body).Trim();
            return ins;
        }

        internal static object ParseValue(string s)
        {
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
            {
                return s.Substring(1, s.Length - 2);
            }
            if (s == "true" || s == "false")
            {
                return s == "true";
            }
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
            {
                return i;
            }
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
            {
                return f;
            }
            return s;
        }

        internal static string Literal(object value)
        {
            if (value is string s)
            {
                return "\"" + s + "\"";
            }
            if (value is bool b)
            {
                return b ? "true" : "false";
            }
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return value is float && int.TryParse(text, out int _) ? text + ".0" : text;
        }
    }
}
