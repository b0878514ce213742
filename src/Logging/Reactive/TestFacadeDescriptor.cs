/*
 * Serializable description of a test facade: its service type name and assembly-qualified name,
 * port, entity descriptor, reliable session flag and event attributes, with a readable ToString.
 */
using System;
using System.Collections.Generic;
using Enterprise.Common.Collections;

namespace Enterprise.Common.Logging.Reactive
{
    [Serializable]
    public class TestFacadeDescriptor
    {
        /// <summary>
        /// Leaves every property at its default, including a null Attributes list.
        /// </summary>
        public TestFacadeDescriptor()
        {
            
        }

        public TestFacadeDescriptor(Type serviceType, int port, ReactiveTestsCommonEntityDescriptor entityDescriptor, bool useReliableSession, List<ReactiveTestsEventAttribute> attributes = null)
        {
            // Only the names of the type are kept, not the Type itself.
            TestFacadeName = serviceType.Name;
            TestFacadeInterfaceAssemblyQualifiedName = serviceType.AssemblyQualifiedName;
            Port = port;
            EntityDescriptor = entityDescriptor;
            UseReliableSession = useReliableSession;
            // A null attribute list becomes an empty one.
            Attributes = attributes ?? new List<ReactiveTestsEventAttribute>();
        }

        public string TestFacadeName { get; }
        public string TestFacadeInterfaceAssemblyQualifiedName { get; }
        public int Port { get; }
        public ReactiveTestsCommonEntityDescriptor EntityDescriptor { get; }
        public bool UseReliableSession { get; }
        public List<ReactiveTestsEventAttribute> Attributes { get; }

        public override string ToString()
        {
            // Attributes are joined with a comma and a space through JoinToString.
            return $"TestFacadeName: {TestFacadeName}, " +
                   $"TestFacadeInterfaceAssemblyQualifiedName: {TestFacadeInterfaceAssemblyQualifiedName}, " +
                   $"{nameof(Port)}: {Port}, {nameof(EntityDescriptor)}: {EntityDescriptor}, " +
                   $"{nameof(UseReliableSession)}: {UseReliableSession}, {nameof(Attributes)}: {Attributes.JoinToString(", ")}";
        }
    }
}
