// Stand-in for Unity.Configuration (Microsoft.Practices.Unity.Configuration), which is not served for Unity 5.
// Reads the "unity" section of the application configuration and registers its type mappings:
//   <unity>
//     <alias alias="IBanking" type="ELNOVAN.Common.ServiceInterface.IBanking, ELNOVAN.Common" />
//     <assembly name="ELNOVAN.CP.Banking" />
//     <namespace name="ELNOVAN.CP.Banking" />
//     <container>
//       <register type="IBanking" mapTo="BankingProxy" name="optional"><lifetime type="singleton" /></register>
//     </container>
//   </unity>
// The section is declared as
//   <section name="unity" type="Microsoft.Practices.Unity.Configuration.UnityConfigurationSection, Unity.Configuration" />
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Unity;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity.Configuration
{
    /// <summary>
    /// The "unity" configuration section: aliases, assemblies and namespaces to look types up in, and the containers
    /// with their registrations.
    /// </summary>
    public class UnityConfigurationSection : ConfigurationSection
    {
        public const string SectionName = "unity";

        private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
        private readonly List<string> assemblies = new List<string>();
        private readonly List<string> namespaces = new List<string>();
        private readonly List<XElement> containers = new List<XElement>();

        protected override void DeserializeSection(XmlReader reader)
        {
            XElement root = XElement.Load(reader);
            foreach (XElement element in root.Descendants())
            {
                switch (element.Name.LocalName)
                {
                    case "alias":
                        aliases[(string)element.Attribute("alias")] = (string)element.Attribute("type");
                        break;
                    case "assembly":
                        assemblies.Add((string)element.Attribute("name"));
                        break;
                    case "namespace":
                        namespaces.Add((string)element.Attribute("name"));
                        break;
                    case "container":
                        containers.Add(element);
                        break;
                }
            }
        }

        /// <summary>
        /// Registers the mappings of the container with the given name (null or empty: the unnamed one).
        /// </summary>
        public void Configure(IUnityContainer container, string containerName)
        {
            XElement containerElement = containers.FirstOrDefault(c => ((string)c.Attribute("name") ?? string.Empty) == (containerName ?? string.Empty));
            if (containerElement == null)
            {
                throw new ConfigurationErrorsException(string.Format("The unity section holds no container named '{0}'.", containerName));
            }

            foreach (XElement register in containerElement.Elements().Where(e => e.Name.LocalName == "register"))
            {
                Type from = ResolveType((string)register.Attribute("type"));
                string mapTo = (string)register.Attribute("mapTo");
                Type to = string.IsNullOrEmpty(mapTo) ? from : ResolveType(mapTo);
                string name = (string)register.Attribute("name");
                XElement lifetime = register.Elements().FirstOrDefault(e => e.Name.LocalName == "lifetime");
                container.RegisterType(from, to, string.IsNullOrEmpty(name) ? null : name, CreateLifetimeManager((string)lifetime?.Attribute("type")));
            }
        }

        private static ITypeLifetimeManager CreateLifetimeManager(string type)
        {
            switch ((type ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "":
                case "transient":
                    return new TransientLifetimeManager();
                case "singleton":
                case "containercontrolled":
                case "containercontrolledlifetimemanager":
                    return new ContainerControlledLifetimeManager();
                case "perthread":
                case "perthreadlifetimemanager":
                    return new PerThreadLifetimeManager();
                default:
                    throw new ConfigurationErrorsException(string.Format("Unknown lifetime '{0}' in the unity section.", type));
            }
        }

        /// <summary>
        /// Finds a type by alias, by its (assembly-qualified) name, or by its short name in the listed namespaces and
        /// assemblies.
        /// </summary>
        private Type ResolveType(string typeName)
        {
            if (string.IsNullOrWhiteSpace(typeName))
            {
                throw new ConfigurationErrorsException("A register element of the unity section names no type.");
            }

            if (aliases.TryGetValue(typeName, out string aliased))
            {
                typeName = aliased;
            }

            Type type = Type.GetType(typeName, false);
            if (type != null)
            {
                return type;
            }

            foreach (string candidate in namespaces.Select(n => n + "." + typeName).Prepend(typeName))
            {
                foreach (string assemblyName in assemblies)
                {
                    type = Type.GetType(candidate + ", " + assemblyName, false);
                    if (type != null)
                    {
                        return type;
                    }
                }

                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(candidate, false)).FirstOrDefault(t => t != null);
                if (type != null)
                {
                    return type;
                }
            }

            throw new ConfigurationErrorsException(string.Format("The type '{0}' of the unity section could not be found.", typeName));
        }
    }

    /// <summary>
    /// The LoadConfiguration extension on the container.
    /// </summary>
    public static class UnityContainerExtensions
    {
        /// <summary>
        /// Registers the mappings of the unnamed container in the application's "unity" section.
        /// </summary>
        public static IUnityContainer LoadConfiguration(this IUnityContainer container)
        {
            var section = ConfigurationManager.GetSection(UnityConfigurationSection.SectionName) as UnityConfigurationSection;
            if (section == null)
            {
                throw new ConfigurationErrorsException("The application configuration holds no unity section.");
            }

            section.Configure(container, null);
            return container;
        }
    }
}
