// Stand-in for the CIM client API (Microsoft.Management.Infrastructure): only the types and members
// that the program calls. Instances are plain in-memory objects; CimSession talks to the in-memory
// host in CimHost.cs instead of a CIM server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Management.Infrastructure.Generic;

namespace Microsoft.Management.Infrastructure
{
    [Flags]
    public enum CimFlags : long
    {
        None = 0,
        Key = 0x1000,
        In = 0x2000,
        Out = 0x4000,
    }

    public enum CimType
    {
        Unknown, Boolean, UInt8, SInt8, UInt16, SInt16, UInt32, SInt32, UInt64, SInt64, Real32, Real64,
        Char16, DateTime, String, Reference, Instance,
        BooleanArray, UInt8Array, SInt8Array, UInt16Array, SInt16Array, UInt32Array, SInt32Array,
        UInt64Array, SInt64Array, Real32Array, Real64Array, Char16Array, DateTimeArray, StringArray,
        ReferenceArray, InstanceArray,
    }

    public class CimException : Exception
    {
        public CimException(string message) : base(message) { }
    }

    internal interface INamed
    {
        string Name { get; }
    }

    /// <summary>Maps CIM types to .NET types and converts values to a declared type.</summary>
    internal static class CimConvert
    {
        static readonly Type[] Scalars =
        {
            null, typeof(bool), typeof(byte), typeof(sbyte), typeof(ushort), typeof(short), typeof(uint), typeof(int),
            typeof(ulong), typeof(long), typeof(float), typeof(double), typeof(char), typeof(DateTime), typeof(string),
            typeof(CimInstance), typeof(CimInstance),
        };

        public static bool IsArray(CimType type) { return type >= CimType.BooleanArray; }

        public static CimType Element(CimType type) { return IsArray(type) ? type - CimType.BooleanArray + CimType.Boolean : type; }

        public static Type ClrType(CimType type)
        {
            Type element = Scalars[(int)Element(type)];
            return IsArray(type) ? element.MakeArrayType() : element;
        }

        public static CimType Infer(object value)
        {
            if (value == null) return CimType.Unknown;
            Type type = value.GetType();
            Type element = type.IsArray ? type.GetElementType() : type;
            int index = Array.IndexOf(Scalars, element);
            if (index < 0) index = element == typeof(decimal) ? (int)CimType.Real64 : (int)CimType.String;
            if (index == (int)CimType.Reference) index = (int)CimType.Instance;
            return type.IsArray ? (CimType)(index - 1 + (int)CimType.BooleanArray) : (CimType)index;
        }

        /// <summary>Converts to the declared type; arrays are copied element by element, instances deep-copied.</summary>
        public static object To(object value, CimType type)
        {
            if (value == null || type == CimType.Unknown) return Copy(value);
            if (IsArray(type))
            {
                if (!(value is IEnumerable) || value is string) value = new[] { value };
                List<object> items = ((IEnumerable)value).Cast<object>().ToList();
                Type element = ClrType(Element(type));
                Array result = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) result.SetValue(To(items[i], Element(type)), i);
                return result;
            }
            if (value is CimInstance) return new CimInstance((CimInstance)value);
            Type target = ClrType(type);
            if (target == typeof(bool) && value is string) return bool.Parse((string)value);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        public static object Copy(object value)
        {
            if (value is CimInstance) return new CimInstance((CimInstance)value);
            if (value is CimInstance[]) return ((CimInstance[])value).Select(i => i == null ? null : new CimInstance(i)).ToArray();
            if (value is Array) return ((Array)value).Clone();
            return value;
        }
    }

    public class CimQualifier : INamed
    {
        internal CimQualifier(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class CimPropertyDeclaration : INamed
    {
        internal CimPropertyDeclaration(string name, CimType type, IEnumerable<string> qualifiers)
        {
            Name = name;
            CimType = type;
            Qualifiers = new CimReadOnlyKeyedCollection<CimQualifier>(qualifiers.Select(q => new CimQualifier(q)));
        }
        public string Name { get; private set; }
        public CimType CimType { get; private set; }
        public CimReadOnlyKeyedCollection<CimQualifier> Qualifiers { get; private set; }
        internal bool IsKey { get { return Qualifiers["key"] != null; } }
    }

    public class CimClass
    {
        internal CimClass(string name, CimClass superClass, IEnumerable<CimPropertyDeclaration> own)
        {
            CimSystemProperties = new CimSystemProperties(name, CimHost.Namespace);
            SuperClass = superClass;
            List<CimPropertyDeclaration> all = superClass == null ? new List<CimPropertyDeclaration>() : superClass.CimClassProperties.ToList();
            all.AddRange(own);
            CimClassProperties = new CimReadOnlyKeyedCollection<CimPropertyDeclaration>(all);
        }
        internal CimClass SuperClass { get; private set; }
        public string CimSuperClassName { get { return SuperClass == null ? null : SuperClass.CimSystemProperties.ClassName; } }
        public CimReadOnlyKeyedCollection<CimPropertyDeclaration> CimClassProperties { get; private set; }
        public CimSystemProperties CimSystemProperties { get; private set; }

        /// <summary>True when this class is the named class or derives from it.</summary>
        internal bool IsA(string className)
        {
            for (CimClass c = this; c != null; c = c.SuperClass)
                if (string.Equals(c.CimSystemProperties.ClassName, className, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }
    }

    public class CimSystemProperties
    {
        internal CimSystemProperties(string className, string namespaceName)
        {
            ClassName = className;
            Namespace = namespaceName;
            ServerName = Environment.MachineName;
        }
        public string ClassName { get; private set; }
        public string Namespace { get; private set; }
        public string ServerName { get; private set; }
    }

    /// <summary>A named value of a declared CIM type: setting Value converts to that type.</summary>
    public abstract class CimTypedValue : INamed
    {
        private object m_value;

        internal CimTypedValue(string name, CimType type, CimFlags flags, object value)
        {
            Name = name;
            CimType = type;
            Flags = flags;
            Value = value;
        }
        public string Name { get; private set; }
        public CimType CimType { get; private set; }
        public CimFlags Flags { get; private set; }
        public object Value
        {
            get { return m_value; }
            set { m_value = CimConvert.To(value, CimType); }
        }
    }

    public class CimProperty : CimTypedValue
    {
        internal CimProperty(string name, CimType type, CimFlags flags, object value) : base(name, type, flags, value) { }

        public static CimProperty Create(string name, object value, CimFlags flags)
        {
            return new CimProperty(name, CimConvert.Infer(value), flags, value);
        }
        public static CimProperty Create(string name, object value, CimType type, CimFlags flags)
        {
            return new CimProperty(name, type, flags, value);
        }
    }

    public class CimInstance : IDisposable
    {
        public CimInstance(string className, string namespaceName)
        {
            CimSystemProperties = new CimSystemProperties(className, namespaceName ?? CimHost.Namespace);
            CimInstanceProperties = new CimKeyedCollection<CimProperty>();
        }

        public CimInstance(CimClass cimClass) : this(cimClass.CimSystemProperties.ClassName, cimClass.CimSystemProperties.Namespace)
        {
            CimClass = cimClass;
            foreach (CimPropertyDeclaration declaration in cimClass.CimClassProperties)
                CimInstanceProperties.Add(new CimProperty(declaration.Name, declaration.CimType, declaration.IsKey ? CimFlags.Key : CimFlags.None, null));
        }

        /// <summary>A deep copy: later changes to either instance do not reach the other.</summary>
        public CimInstance(CimInstance other) : this(other.CimSystemProperties.ClassName, other.CimSystemProperties.Namespace)
        {
            CimClass = other.CimClass;
            foreach (CimProperty property in other.CimInstanceProperties)
                CimInstanceProperties.Add(new CimProperty(property.Name, property.CimType, property.Flags, property.Value));
        }

        public CimKeyedCollection<CimProperty> CimInstanceProperties { get; private set; }
        public CimSystemProperties CimSystemProperties { get; private set; }
        public CimClass CimClass { get; internal set; }

        public void Dispose() { }

        public override string ToString()
        {
            return CimSystemProperties.ClassName + ": " + string.Join(", ", CimInstanceProperties.Where(p => (p.Flags & CimFlags.Key) != 0).Select(p => p.Name + "=" + p.Value));
        }
    }

    public class CimMethodParameter : CimTypedValue
    {
        internal CimMethodParameter(string name, object value, CimType type, CimFlags flags) : base(name, type, flags, value) { }

        public static CimMethodParameter Create(string name, object value, CimFlags flags)
        {
            return new CimMethodParameter(name, value, CimConvert.Infer(value), flags);
        }
        public static CimMethodParameter Create(string name, object value, CimType type, CimFlags flags)
        {
            return new CimMethodParameter(name, value, type, flags);
        }
    }

    public class CimMethodParametersCollection : CimKeyedCollection<CimMethodParameter>
    {
    }

    public class CimMethodResult
    {
        internal CimMethodResult(uint returnValue, IEnumerable<CimMethodParameter> outParameters)
        {
            ReturnValue = CimMethodParameter.Create("ReturnValue", returnValue, CimFlags.Out);
            OutParameters = new CimReadOnlyKeyedCollection<CimMethodParameter>(outParameters);
        }
        public CimMethodParameter ReturnValue { get; private set; }
        public CimReadOnlyKeyedCollection<CimMethodParameter> OutParameters { get; private set; }
    }
}

namespace Microsoft.Management.Infrastructure.Generic
{
    /// <summary>Items looked up by name, ignoring case; a missing name gives null.</summary>
    public class CimReadOnlyKeyedCollection<T> : IEnumerable<T> where T : class
    {
        internal readonly List<T> m_items = new List<T>();

        internal CimReadOnlyKeyedCollection() { }

        internal CimReadOnlyKeyedCollection(IEnumerable<T> items) { m_items.AddRange(items); }

        public T this[string itemName]
        {
            get { return m_items.FirstOrDefault(i => string.Equals(((INamed)i).Name, itemName, StringComparison.OrdinalIgnoreCase)); }
        }

        public int Count { get { return m_items.Count; } }

        public IEnumerator<T> GetEnumerator() { return m_items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class CimKeyedCollection<T> : CimReadOnlyKeyedCollection<T> where T : class
    {
        public void Add(T newItem)
        {
            if (this[((INamed)newItem).Name] != null) throw new CimException("An item named " + ((INamed)newItem).Name + " already exists.");
            m_items.Add(newItem);
        }
    }
}

namespace Microsoft.Management.Infrastructure.Options
{
    /// <summary>Options are kept but the host does not act on them.</summary>
    public class CimOperationOptions
    {
        private readonly Dictionary<string, object> m_options = new Dictionary<string, object>();

        public void SetCustomOption(string optionName, object optionValue, bool mustComply)
        {
            m_options[optionName] = optionValue;
        }
    }
}
