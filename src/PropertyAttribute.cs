/*
 * Holds compile-time constants that describe the program's assemblies, and defines an attribute
 * that models put on their properties to carry display information. The attribute stores a
 * read-only flag, a simple flag, a category and a sort order. Its shorter constructors chain to
 * the longer ones and fill in defaults. Only the order can be changed after construction.
 */
using System;

namespace PrireNor.PM.Common
{
    /// <summary>
    /// Each member here is const except the release date. Const values are copied into every
    /// assembly that references them at compile time, so a change only reaches other assemblies
    /// after they are rebuilt. Being constant, these values can also be passed to assembly-level
    /// attributes, which accept only constant expressions.
    /// </summary>
    public class AssemblyConstants
    {
        public const string MODELER_INFO_FILE = @"http://www.modeler-updates.example/modelerupdate/modelerinfo.xml";

        public const string ASSEMBLY_TITLE = @"PrireNor Process Modeler";
        public const string ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler";
        public const string ASSEMBLY_CONFIGURATION = "";
        public const string ASSEMBLY_COMPANY = @"PrireNor Ltd";
        public const string ASSEMBLY_PRODUCT = @"PrireNor Process Modeler";
        public const string ASSEMBLY_COPYRIGHT = @"Copyright © PrireNor Ltd 2009";
        public const string ASSEMBLY_TRADEMARK = "";
        public const string ASSEMBLY_CULTURE = "";    
        public const string ASSEMBLY_VERSION = @"1.5.0.1";	
        public const string ASSEMBLY_VERSION_EXT = @" ";
        /// <summary>
        /// DateTime cannot be declared const in C#, so this is a static field. It is set when the
        /// class is first used. It is not readonly, so any code can reassign it at run time, and it
        /// cannot appear in attribute arguments.
        /// </summary>
        public static DateTime ASSEMBLY_RELEASE_DATE = new DateTime(2009, 12, 24);

        /// <summary>
        /// Each pair below gives the title and description for one of the program's assemblies, and
        /// all follow the same naming pattern.
        /// </summary>
        public const string BPMN_ASSEMBLY_TITLE = @"PrireNor.PM.BPMN";
        public const string BPMN_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler BPMN";

        public const string BUSINESSENTITIES_ASSEMBLY_TITLE = @"PrireNor.PM.BusinessEntities";
        public const string BUSINESSENTITIES_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Business Entities";

        public const string BUSINESSLOGIC_ASSEMBLY_TITLE = @"PrireNor.PM.BusinessLogic";
        public const string BUSINESSLOGIC_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Business Logic";

        public const string COMMON_ASSEMBLY_TITLE = @"PrireNor.PM.Common";
        public const string COMMON_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Common";

        public const string PERSISTENCE_ASSEMBLY_TITLE = @"PrireNor.PM.Persistence";
        public const string PERSISTENCE_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Persistence";

        public const string PERSISTENCEXPDL_ASSEMBLY_TITLE = @"PrireNor.PM.Persistence.XPDL";
        public const string PERSISTENCEXPDL_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Persistence XPDL";

        public const string FILEASSOCIATION_ASSEMBLY_TITLE = @"PrireNor.PM.FileAssociation";
        public const string FILEASSOCIATION_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler File Association";

        public const string UI_ASSEMBLY_TITLE = @"PrireNor.PM.UI";
        public const string UI_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler User Interface";

        public const string UNITTEST_ASSEMBLY_TITLE = @"PrireNor.PM.UnitTest";
        public const string UNITTEST_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Unit Test";

        public const string XPDL_ASSEMBLY_TITLE = @"PrireNor.PM.XPDL";
        public const string XPDL_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler XPDL";

        public const string INTEROP_ASSEMBLY_TITLE = @"PrireNor.PM.Interop";
        public const string INTEROP_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Interop";

        public const string INTEROPXPDL_ASSEMBLY_TITLE = @"PrireNor.PM.Interop.XPDL";
        public const string INTEROPXPDL_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Interop XPDL";

        public const string UI_CONTROLS_ASSEMBLY_TITLE = @"PrireNor.PM.UI.Controls";
        public const string UI_CONTROLS_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler User Interface Controls";

        public const string ROUTING_ASSEMBLY_TITLE = @"PrireNor.PM.Routing";
        public const string ROUTING_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Routing";

        public const string DOCUMENTATION_ASSEMBLY_TITLE = @"PrireNor.PM.Documentation";
        public const string DOCUMENTATION_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Documentation";

        public const string DOCUMENTATION_GENERATION_ASSEMBLY_TITLE = @"PrireNor.PM.Documentation.Generation";
        public const string DOCUMENTATION_GENERATION_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Documentation Generation";

        public const string RESOURCES_ASSEMBLY_TITLE = @"PrireNor.PM.Resources";
        public const string RESOURCES_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Resources";

        public const string CUSTOMPROPERTIES_ASSEMBLY_TITLE = @"PrireNor.PM.CustomProperties";
        public const string CUSTOMPROPERTIES_ASSEMBLY_DESCRIPTION = @"PrireNor Process Modeler Custom Properties";

        public const string VISIO_ASSEMBLY_TITLE = "PrireNor.PM.Visio";
        public const string VISIO_ASSEMBLY_DESCRIPTION = "PrireNor Process Modeler Visio";

        public const string UTIL_ASSEMBLY_TITLE = "PrireNor.PM.Util";
        public const string UTIL_ASSEMBLY_DESCRIPTION = "PrireNor Process Modeler Utilities";

        public const string MULTILANGUAGE_ASSEMBLY_TITLE = "PrireNor.PM.Multilanguage";
        public const string MULTILANGUAGE_ASSEMBLY_DESCRIPTION = "PrireNor Process Modeler Multilanguage";

        public const string VERSION_FILE = @"1";

    }

    /// <summary>
    /// Create an atribute to use in the models to display information about properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyAttribute : System.Attribute
    {
        /// <summary>
        /// When a constructor does not set them, readOnly and isSimple stay false and category
        /// stays null.
        /// </summary>
        private bool readOnly;
        private bool isSimple;
        private string category;    
        /// <summary>
        /// The initializer makes 0 the order for every constructor that takes no order argument.
        /// </summary>
        private int order = 0;

        /// <summary>
        /// With this constructor both flags are false and the category is null.
        /// </summary>
        public PropertyAttribute()
        { }

        /// <summary>
        /// Only the category is set, so both flags stay false. The boolean overloads differ,
        /// because they make IsSimple true.
        /// </summary>
        public PropertyAttribute(string category)
        {
            this.category = category;
        }

        /// <summary>
        /// Chains through the (bool, bool) overload. For example, [Property(true)] gives ReadOnly
        /// true, IsSimple true, Category string.Empty and Order 0. The category is an empty string
        /// here, not null as with the parameterless constructor.
        /// </summary>
        public PropertyAttribute(bool readOnly)
            : this(readOnly, true)
        { }

        /// <summary>
        /// Marks the property as simple and fixes the order at 0 through the four-argument
        /// constructor.
        /// </summary>
        public PropertyAttribute(bool readOnly, string category)
            : this(readOnly, true, category, 0)
        { }

        public PropertyAttribute(bool readOnly, bool isSimple)        
             : this(readOnly, isSimple, string.Empty, 0)
        { }

        /// <summary>
        /// Assigns the fields directly instead of chaining, so order keeps its initializer value of
        /// 0.
        /// </summary>
        public PropertyAttribute(bool readOnly, bool isSimple, string category)        
        {
            this.readOnly = readOnly;
            this.isSimple = isSimple;
            this.category = category;
        }

        public PropertyAttribute(bool readOnly, bool isSimple, string category, int order)
        {
            this.readOnly = readOnly;
            this.isSimple = isSimple;
            this.category = category;
            this.order = order;
        }

        public bool ReadOnly
        {
            get
            { return readOnly; }
        }

        public bool IsSimple
        {
            get
            { return isSimple; }
        }

        /// <summary>
        /// This can be null or string.Empty depending on which constructor was used, so callers
        /// grouping by category may need to handle both.
        /// </summary>
        public string Category
        {
            get
            { return category; }
        }

        /// <summary>
        /// Order is the only property with a setter. That means attribute syntax can also pass it
        /// as a named argument, which is applied after the constructor runs. For example,
        /// [Property(true, "General", Order = 2)] ends with Order 2 even though that constructor
        /// sets 0.
        /// </summary>
        public int Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }
    }
}
