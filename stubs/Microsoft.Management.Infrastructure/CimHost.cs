// Stand-in for the adapters' management host (namespace root\intelncs2): an in-memory store of
// classes and instances read from host.mof, with WQL queries, associations and the host's methods
// (CimHostMethods.cs). It does the work on its own data; no device or service is behind it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Management.Infrastructure
{
    internal partial class CimHost
    {
        public const string Namespace = "root/intelncs2";

        private readonly Dictionary<string, CimClass> m_classes = new Dictionary<string, CimClass>(StringComparer.OrdinalIgnoreCase);
        private readonly List<CimInstance> m_instances = new List<CimInstance>();

        /// <summary>Instances whose ParentId is "*": the settings every adapter, or every new team, gets.</summary>
        private readonly List<CimInstance> m_templates = new List<CimInstance>();

        /// <summary>The data file: host.mof beside this assembly, or the file CIM_HOST_DATA names.</summary>
        public static string DataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("CIM_HOST_DATA")
                    ?? Path.Combine(Path.GetDirectoryName(typeof(CimHost).Assembly.Location), "host.mof");
            }
        }

        public CimHost()
        {
            Load(File.ReadAllText(DataPath));
            m_templates.AddRange(m_instances.Where(i => "*".Equals(Value(i, "ParentId"))));
            m_instances.RemoveAll(m_templates.Contains);
            foreach (CimInstance adapter in Instances("IANet_PhysicalEthernetAdapter").ToList())
                AddSettings("IANet_AdapterSetting", (string)Value(adapter, "DeviceID"));
        }

        #region Store

        public CimClass Class(string className)
        {
            CimClass cimClass;
            if (className == null || !m_classes.TryGetValue(className, out cimClass)) throw new CimException("Not found: class " + className);
            return cimClass;
        }

        private IEnumerable<CimInstance> Instances(string className)
        {
            return m_instances.Where(i => i.CimClass.IsA(className));
        }

        private static object Value(CimInstance instance, string name)
        {
            CimProperty property = instance.CimInstanceProperties[name];
            return property == null ? null : property.Value;
        }

        private static void Set(CimInstance instance, string name, object value)
        {
            instance.CimInstanceProperties[name].Value = value;
        }

        private static string Text(object value)
        {
            if (value is Array) return string.Join(",", ((Array)value).Cast<object>().Select(Text));
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The stored instance with the same class (or a related one) and the same key values.</summary>
        private CimInstance Find(CimInstance key)
        {
            CimClass keyClass;
            m_classes.TryGetValue(key.CimSystemProperties.ClassName, out keyClass);
            foreach (CimInstance stored in m_instances)
            {
                if (!stored.CimClass.IsA(key.CimSystemProperties.ClassName) && (keyClass == null || !keyClass.IsA(stored.CimSystemProperties.ClassName))) continue;
                bool any = false, all = true;
                foreach (CimPropertyDeclaration declaration in stored.CimClass.CimClassProperties.Where(d => d.IsKey))
                {
                    CimProperty property = key.CimInstanceProperties[declaration.Name];
                    if (property == null) continue;
                    any = true;
                    all &= string.Equals(Text(property.Value), Text(Value(stored, declaration.Name)), StringComparison.OrdinalIgnoreCase);
                }
                if (any && all) return stored;
            }
            return null;
        }

        public CimInstance Get(CimInstance key)
        {
            if (key == null) throw new ArgumentNullException("instance");
            CimInstance stored = Find(key);
            if (stored == null) throw new CimException("Not found: " + key);
            return stored;
        }

        /// <summary>A reference as the host keeps it: the class and its key values only.</summary>
        private static CimInstance Reference(CimInstance target)
        {
            CimInstance reference = new CimInstance(target.CimSystemProperties.ClassName, Namespace);
            reference.CimClass = target.CimClass;
            foreach (CimPropertyDeclaration declaration in target.CimClass.CimClassProperties.Where(d => d.IsKey))
                reference.CimInstanceProperties.Add(CimProperty.Create(declaration.Name, Value(target, declaration.Name), declaration.CimType, CimFlags.Key));
            return reference;
        }

        /// <summary>A copy for the client, with each reference filled from the instance it points to.</summary>
        public CimInstance Out(CimInstance stored)
        {
            CimInstance copy = new CimInstance(stored);
            foreach (CimProperty property in copy.CimInstanceProperties)
            {
                if (property.CimType == CimType.Reference && property.Value != null)
                    property.Value = Find((CimInstance)property.Value) ?? property.Value;
            }
            return copy;
        }

        /// <summary>Stores a new instance of the given class with the values the input has for its properties.</summary>
        private CimInstance Add(string className, CimInstance values)
        {
            CimInstance stored = new CimInstance(Class(className));
            if (values != null) Copy(values, stored, true);
            m_instances.Add(stored);
            return stored;
        }

        private void Copy(CimInstance from, CimInstance to, bool keys)
        {
            foreach (CimProperty property in to.CimInstanceProperties)
            {
                CimProperty source = from.CimInstanceProperties[property.Name];
                if (source == null || (!keys && (property.Flags & CimFlags.Key) != 0)) continue;
                object value = source.Value;
                if (value is CimInstance) value = Reference(Get((CimInstance)value));
                property.Value = value;
            }
        }

        /// <summary>Copies the "*" settings templates of a base class to one parent.</summary>
        private void AddSettings(string baseClass, string parentId)
        {
            foreach (CimInstance template in m_templates.Where(t => t.CimClass.IsA(baseClass)))
            {
                CimInstance setting = Add(template.CimSystemProperties.ClassName, template);
                Set(setting, "ParentId", parentId);
                Set(setting, "Name", parentId);
            }
        }

        public CimInstance Create(CimInstance instance)
        {
            if (Find(instance) != null) throw new CimException("Already exists: " + instance);
            CimInstance stored = Add(instance.CimSystemProperties.ClassName, instance);
            OnCreated(stored);
            return stored;
        }

        public CimInstance Modify(CimInstance instance)
        {
            CimInstance stored = Get(instance);
            CimInstance before = new CimInstance(stored);
            Copy(instance, stored, false);
            OnModified(before, stored);
            return stored;
        }

        public void Delete(CimInstance stored)
        {
            m_instances.Remove(stored);
            OnDeleted(stored);
        }

        #endregion

        #region Associations

        private bool Refers(object reference, CimInstance target)
        {
            return reference is CimInstance && Find((CimInstance)reference) == target;
        }

        private IEnumerable<CimInstance> Links(CimInstance source, string associationClass)
        {
            return m_instances.Where(a => (associationClass == null || a.CimClass.IsA(associationClass))
                && a.CimInstanceProperties.Any(p => p.CimType == CimType.Reference && Refers(p.Value, source)));
        }

        public IEnumerable<CimInstance> Referencing(CimInstance source, string associationClass)
        {
            return Links(source, associationClass).ToList();
        }

        public IEnumerable<CimInstance> Associated(CimInstance source, string associationClass, string resultClass)
        {
            List<CimInstance> result = new List<CimInstance>();
            foreach (CimInstance link in Links(source, associationClass).ToList())
            {
                foreach (CimProperty property in link.CimInstanceProperties.Where(p => p.CimType == CimType.Reference && p.Value != null))
                {
                    CimInstance target = Find((CimInstance)property.Value);
                    if (target != null && target != source && (resultClass == null || target.CimClass.IsA(resultClass)) && !result.Contains(target))
                        result.Add(target);
                }
            }
            return result;
        }

        #endregion

        #region WQL

        /// <summary>SELECT * FROM Class [WHERE Property op 'value' [AND|OR ...]], with parentheses, = != &lt;&gt; &lt; &gt; &lt;= &gt;= and LIKE.</summary>
        public IEnumerable<CimInstance> Query(string wql)
        {
            Queue<string> tokens = new Queue<string>(Regex.Matches(wql, @"'(?:\\.|[^'\\])*'|!=|<>|<=|>=|[=<>()*]|[\w.]+").Cast<Match>().Select(m => m.Value));
            // Only the form SELECT * FROM is read. WQL also allows a list of property names after
            // SELECT, such as SELECT Name FROM Class, and here that fails this check and throws a
            // CimException.
            Expect(tokens, "SELECT"); Expect(tokens, "*"); Expect(tokens, "FROM");
            string className = tokens.Dequeue();
            Class(className);
            Func<CimInstance, bool> where = i => true;
            if (tokens.Count > 0)
            {
                Expect(tokens, "WHERE");
                where = Or(tokens);
                if (tokens.Count > 0) throw new CimException("Invalid query near " + tokens.Peek());
            }
            return Instances(className).Where(where).ToList();
        }

        private static void Expect(Queue<string> tokens, string expected)
        {
            if (tokens.Count == 0 || !tokens.Dequeue().Equals(expected, StringComparison.OrdinalIgnoreCase)) throw new CimException("Invalid query: " + expected + " expected");
        }

        private static bool Next(Queue<string> tokens, string word)
        {
            if (tokens.Count == 0 || !tokens.Peek().Equals(word, StringComparison.OrdinalIgnoreCase)) return false;
            tokens.Dequeue();
            return true;
        }

        private static Func<CimInstance, bool> Or(Queue<string> tokens)
        {
            Func<CimInstance, bool> left = And(tokens);
            while (Next(tokens, "OR"))
            {
                Func<CimInstance, bool> first = left, second = And(tokens);
                left = i => first(i) || second(i);
            }
            return left;
        }

        private static Func<CimInstance, bool> And(Queue<string> tokens)
        {
            Func<CimInstance, bool> left = Condition(tokens);
            while (Next(tokens, "AND"))
            {
                Func<CimInstance, bool> first = left, second = Condition(tokens);
                left = i => first(i) && second(i);
            }
            return left;
        }

        private static Func<CimInstance, bool> Condition(Queue<string> tokens)
        {
            if (Next(tokens, "("))
            {
                Func<CimInstance, bool> inner = Or(tokens);
                Expect(tokens, ")");
                return inner;
            }
            // Each condition here must be exactly a property, an operator and a quoted value. WQL
            // also has NOT, IS NULL, IS NOT NULL and ISA, none of which this stub parses, so a
            // query using them throws here instead.
            string property = tokens.Dequeue();
            string op = tokens.Dequeue().ToUpperInvariant();
            string literal = tokens.Dequeue();
            // WQL also takes double-quoted strings and unquoted numbers, TRUE, FALSE and NULL as
            // values, but this stub accepts only single-quoted literals. A clause such as Speed =
            // 1000 throws, while Speed = '1000' is compared as a number by Compare.
            if (!literal.StartsWith("'")) throw new CimException("Invalid query: quoted value expected");
            literal = Regex.Replace(literal.Substring(1, literal.Length - 2), @"\\(.)", "$1");
            return i => Compare(Value(i, property), op, literal);
        }

        private static bool Compare(object value, string op, string literal)
        {
            if (op == "LIKE")
            {
                // Only % and _ act as wildcards here. WQL LIKE also reads [ ] as a character set
                // or range and ^ inside it as negation, but this stub escapes them and matches
                // them literally, so LIKE 'Eth[0-9]' matches only the text Eth[0-9] itself.
                string pattern = string.Concat(literal.Select(c => c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString())));
                return value != null && Regex.IsMatch(Text(value), "^" + pattern + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            if (value == null || value is Array) return op == "!=" || op == "<>";
            decimal number;
            int order;
            if (value is bool)
                order = ((bool)value == (literal.Equals("true", StringComparison.OrdinalIgnoreCase) || literal == "1")) ? 0 : 1;
            else if (!(value is string) && value is IConvertible && decimal.TryParse(literal, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                order = Convert.ToDecimal(value, CultureInfo.InvariantCulture).CompareTo(number);
            else
                order = string.Compare(Text(value), literal, StringComparison.OrdinalIgnoreCase);
            switch (op)
            {
                case "=": return order == 0;
                case "!=": case "<>": return order != 0;
                case "<": return order < 0;
                case ">": return order > 0;
                case "<=": return order <= 0;
                case ">=": return order >= 0;
                default: throw new CimException("Invalid query operator " + op);
            }
        }

        #endregion

        #region Data file

        private static readonly Dictionary<string, CimType> MofTypes = new Dictionary<string, CimType>(StringComparer.OrdinalIgnoreCase)
        {
            { "boolean", CimType.Boolean }, { "uint8", CimType.UInt8 }, { "sint8", CimType.SInt8 }, { "uint16", CimType.UInt16 },
            { "sint16", CimType.SInt16 }, { "uint32", CimType.UInt32 }, { "sint32", CimType.SInt32 }, { "uint64", CimType.UInt64 },
            { "sint64", CimType.SInt64 }, { "real32", CimType.Real32 }, { "real64", CimType.Real64 }, { "string", CimType.String },
        };

        /// <summary>
        /// Reads a subset of MOF: "class Name : Super { [key] type Property[]; Class ref Property; };" and
        /// "instance of Class [as $Alias] { Property = value; };" with strings, numbers, true, false, null,
        /// {arrays} and $Alias references. // and /* */ comments are skipped.
        /// </summary>
        private void Load(string mof)
        {
            Queue<string> tokens = new Queue<string>(Regex.Matches(mof, @"//[^\n]*|/\*[\s\S]*?\*/|""(?:\\.|[^""\\])*""|\$?[\w.\-]+|\S")
                .Cast<Match>().Select(m => m.Value).Where(t => !t.StartsWith("//") && !t.StartsWith("/*")));
            Dictionary<string, CimInstance> aliases = new Dictionary<string, CimInstance>();
            while (tokens.Count > 0)
            {
                string keyword = tokens.Dequeue();
                if (keyword == "class")
                {
                    string name = tokens.Dequeue();
                    CimClass superClass = Next(tokens, ":") ? Class(tokens.Dequeue()) : null;
                    Expect(tokens, "{");
                    List<CimPropertyDeclaration> properties = new List<CimPropertyDeclaration>();
                    while (!Next(tokens, "}"))
                    {
                        List<string> qualifiers = new List<string>();
                        if (Next(tokens, "["))
                            do qualifiers.Add(tokens.Dequeue()); while (Next(tokens, ","));
                        if (qualifiers.Count > 0) Expect(tokens, "]");
                        string typeName = tokens.Dequeue();
                        bool isReference = Next(tokens, "ref");
                        string propertyName = tokens.Dequeue();
                        CimType type = isReference ? CimType.Reference : MofTypes[typeName];
                        if (Next(tokens, "["))
                        {
                            Expect(tokens, "]");
                            type = type - CimType.Boolean + CimType.BooleanArray;
                        }
                        Expect(tokens, ";");
                        properties.Add(new CimPropertyDeclaration(propertyName, type, qualifiers));
                    }
                    Expect(tokens, ";");
                    m_classes[name] = new CimClass(name, superClass, properties);
                }
                else if (keyword == "instance")
                {
                    Expect(tokens, "of");
                    CimInstance instance = new CimInstance(Class(tokens.Dequeue()));
                    if (Next(tokens, "as")) aliases[tokens.Dequeue()] = instance;
                    Expect(tokens, "{");
                    while (!Next(tokens, "}"))
                    {
                        string propertyName = tokens.Dequeue();
                        CimProperty property = instance.CimInstanceProperties[propertyName];
                        if (property == null) throw new CimException("host.mof: " + instance.CimSystemProperties.ClassName + " has no property " + propertyName);
                        Expect(tokens, "=");
                        property.Value = MofValue(tokens, aliases);
                        Expect(tokens, ";");
                    }
                    Expect(tokens, ";");
                    m_instances.Add(instance);
                }
                else throw new CimException("host.mof: unexpected " + keyword);
            }
        }

        private static object MofValue(Queue<string> tokens, Dictionary<string, CimInstance> aliases)
        {
            string token = tokens.Dequeue();
            if (token == "{")
            {
                List<object> items = new List<object>();
                while (!Next(tokens, "}"))
                {
                    items.Add(MofValue(tokens, aliases));
                    Next(tokens, ",");
                }
                return items.ToArray();
            }
            if (token.StartsWith("\"")) return Regex.Replace(token.Substring(1, token.Length - 2), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
            if (token.StartsWith("$")) return Reference(aliases[token]);
            if (token == "true" || token == "false") return token == "true";
            if (token == "null") return null;
            return long.Parse(token, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
