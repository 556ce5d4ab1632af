// Stand-in for the CIM client API's session: each session holds its own in-memory host (CimHost),
// loaded from host.mof when the session is created. All calls are serialized on that host, and every
// instance handed out is a copy.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Management.Infrastructure.Options;

namespace Microsoft.Management.Infrastructure
{
    public class CimSession : IDisposable
    {
        private readonly CimHost m_host;

        private CimSession()
        {
            m_host = new CimHost();
        }

        /// <summary>Only the local computer (null) is served.</summary>
        public static CimSession Create(string computerName)
        {
            // The computerName argument is ignored and a new in-memory host is built for every
            // call; the real Create connects a session to the named computer.
            return new CimSession();
        }

        /// <summary>
        /// Close and Dispose do nothing in this stub, whereas the real CimSession closes its
        /// connection and releases its resources.
        /// </summary>
        public void Close() { }

        public void Dispose() { }

        private T Run<T>(string namespaceName, Func<T> operation)
        {
            if (!string.Equals((namespaceName ?? "").Replace('\\', '/'), CimHost.Namespace, StringComparison.OrdinalIgnoreCase))
                throw new CimException("Invalid namespace " + namespaceName);
            lock (m_host)
            {
                return operation();
            }
        }

        public CimClass GetClass(string namespaceName, string className, CimOperationOptions options)
        {
            return Run(namespaceName, () => m_host.Class(className));
        }

        public CimInstance GetInstance(string namespaceName, CimInstance instanceId)
        {
            return GetInstance(namespaceName, instanceId, null);
        }

        public CimInstance GetInstance(string namespaceName, CimInstance instanceId, CimOperationOptions options)
        {
            if (instanceId == null) throw new ArgumentNullException("instanceId");
            return Run(namespaceName, () => m_host.Out(m_host.Get(instanceId)));
        }

        public CimInstance CreateInstance(string namespaceName, CimInstance instance, CimOperationOptions options)
        {
            return Run(namespaceName, () => m_host.Out(m_host.Create(instance)));
        }

        public CimInstance ModifyInstance(string namespaceName, CimInstance instance, CimOperationOptions options)
        {
            return Run(namespaceName, () => m_host.Out(m_host.Modify(instance)));
        }

        public void DeleteInstance(string namespaceName, CimInstance instance, CimOperationOptions options)
        {
            Run(namespaceName, () => { m_host.Delete(m_host.Get(instance)); return 0; });
        }

        public CimMethodResult InvokeMethod(CimInstance instance, string methodName, CimMethodParametersCollection methodParameters)
        {
            return InvokeMethod(instance.CimSystemProperties.Namespace, instance, methodName, methodParameters, null);
        }

        public CimMethodResult InvokeMethod(string namespaceName, CimInstance instance, string methodName, CimMethodParametersCollection methodParameters, CimOperationOptions options)
        {
            return Run(namespaceName, () => m_host.Invoke(m_host.Get(instance), methodName, methodParameters ?? new CimMethodParametersCollection()));
        }

        public CimMethodResult InvokeMethod(string namespaceName, string className, string methodName, CimMethodParametersCollection methodParameters, CimOperationOptions options)
        {
            return Run(namespaceName, () => m_host.InvokeStatic(m_host.Class(className), methodName, methodParameters ?? new CimMethodParametersCollection()));
        }

        public IEnumerable<CimInstance> QueryInstances(string namespaceName, string queryDialect, string queryExpression, CimOperationOptions options)
        {
            if (!string.Equals(queryDialect, "WQL", StringComparison.OrdinalIgnoreCase)) throw new CimException("Unsupported query dialect " + queryDialect);
            return Run(namespaceName, () => m_host.Query(queryExpression).Select(m_host.Out).ToList());
        }

        /// <summary>
        /// sourceRole, resultRole and options are ignored here; the real call passes the roles on
        /// to filter which ends of the association are followed.
        /// </summary>
        public IEnumerable<CimInstance> EnumerateAssociatedInstances(string namespaceName, CimInstance sourceInstance, string associationClassName, string resultClassName, string sourceRole, string resultRole, CimOperationOptions options)
        {
            return Run(namespaceName, () => m_host.Associated(m_host.Get(sourceInstance), associationClassName, resultClassName).Select(m_host.Out).ToList());
        }

        public IEnumerable<CimInstance> EnumerateReferencingInstances(string namespaceName, CimInstance sourceInstance, string associationClassName, string sourceRole, CimOperationOptions options)
        {
            return Run(namespaceName, () => m_host.Referencing(m_host.Get(sourceInstance), associationClassName).Select(m_host.Out).ToList());
        }
    }
}
