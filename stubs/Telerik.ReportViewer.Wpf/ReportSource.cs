// Stand-in for the report sources of Telerik Reporting (Telerik.Reporting, not served by any registry): they name the
// report a viewer shows and the parameter values it gets. They live with the viewer, whose assembly the Telerik
// stand-in references.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Reporting
{
    public class Parameter
    {
        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        public Parameter this[string name] => this.FirstOrDefault(p => p.Name == name);

        public void Add(string name, object value)
        {
            Add(new Parameter(name, value));
        }

        public bool Contains(string name) => this.Any(p => p.Name == name);
    }

    public abstract class ReportSource
    {
        public ParameterCollection Parameters { get; } = new ParameterCollection();
    }

    /// <summary>
    /// A report given by the assembly-qualified name of its class.
    /// </summary>
    public class TypeReportSource : ReportSource
    {
        public string TypeName { get; set; }
    }

    /// <summary>
    /// A report given as an instance.
    /// </summary>
    public class InstanceReportSource : ReportSource
    {
        public object ReportDocument { get; set; }
    }
}
