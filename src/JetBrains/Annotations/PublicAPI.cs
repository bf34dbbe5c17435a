/*
 * Declares marker attributes that static analysis tools read: nullability, format-string methods,
 * property-change invokers, method contracts, localization, implicit use, purity, paths, and
 * ASP.NET MVC and Razor names. No class here has behavior of its own. Constructors do no more than
 * copy their arguments into properties with private setters. Overloaded constructors chain to one
 * full constructor, so the default values live in one place. AttributeUsage on each class limits
 * where it may be placed and whether it may repeat. The attributes also annotate each other, for
 * example NotNull on constructor parameters and MeansImplicitUse on PublicAPIAttribute.
 */
using System;

namespace JetBrains.Annotations {

    /// <summary>
    /// Indicates that the return  value is never equal to <c>null</c>
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property
        | AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class NotNullAttribute : System.Attribute {}


    /// <summary>
    /// Indicates that the return value is sometimes equal to <c>null</c> (depends on parameters)
    /// Useful for cases like lazy evaluated property (returns null until not ready for some reasons)
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property
        | AttributeTargets.Delegate | AttributeTargets.Field)]
    public sealed class CanBeNullAttribute : System.Attribute {}



    /// <summary>
    /// Indicates that the method is contains some log format, e.g. 
    /// &quot;AssertFormat&quot;, &quot;LogWarningFormat&quot; etc.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class StringFormatMethodAttribute : System.Attribute {

        /// <summary>
        /// Stores the name of the parameter that holds the format string, not the format string
        /// itself.
        /// </summary>
        public StringFormatMethodAttribute(string formatParameterName) {
            FormatParameterName = formatParameterName;
        }


        public string FormatParameterName { get; private set; }

    }

    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : System.Attribute {}

    /// <summary>
    /// Has two constructors: the parameterless one leaves ParameterName null, and the other stores
    /// the given name unchanged.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : System.Attribute {

        public NotifyPropertyChangedInvocatorAttribute() {}


        public NotifyPropertyChangedInvocatorAttribute(string parameterName) {
            ParameterName = parameterName;
        }


        public string ParameterName { get; private set; }
    }

    /// <summary>
    /// AllowMultiple lets one method carry several contract strings at once.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Method, AllowMultiple=true)]
    public sealed class ContractAnnotationAttribute : System.Attribute {

        /// <summary>
        /// Describes the dependency between method input and output.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string contract)
            : this(contract, false) {}


        /// <summary>
        /// Full constructor; the one-argument overload above chains here with forceFullStates
        /// false, and both values are stored as given.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates) {
            Contract = contract;
            ForceFullStates = forceFullStates;
        }


        public string Contract { get; private set; }


        public bool ForceFullStates { get; private set; }

    }

    /// <summary>
    /// Indicates that marked sting is localization-ready and should be handled by localization tools.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.All, AllowMultiple=false)]
    public sealed class LocalizationRequiredAttribute : System.Attribute {

        /// <summary>
        /// Using the attribute with no argument means required, because this constructor chains to
        /// the bool constructor with true.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) {}


        /// <summary>
        /// Marks sting as localization-ready or not
        /// </summary>
        /// <param name="required">
        /// If equals to <c>true</c>, marked sting is localization-ready
        /// </param>
        public LocalizationRequiredAttribute(bool required) {
            Required = required;
        }


        /// <summary>
        /// <c>true</c> if marked code (and all declared symbols inside)
        /// localization-ready
        /// </summary>
        public bool Required { get; private set; }
    }

    /// <summary>
    /// Limited to classes, structs and interfaces, and carries no data.
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    public sealed class CannotApplyEqualityOperatorAttribute : System.Attribute {}


    /// <summary>
    /// Applied to itself: any class marked BaseTypeRequired, this one included, declares that it
    /// needs System.Attribute as a base type.
    /// </summary>
    [BaseTypeRequired(typeof(System.Attribute))]
    [AttributeUsageAttribute(AttributeTargets.Class, AllowMultiple=true)]
    public sealed class BaseTypeRequiredAttribute : System.Attribute {

        public BaseTypeRequiredAttribute([NotNull] System.Type baseType) {
            BaseType = baseType;
        }


        [NotNull]
        public System.Type BaseType { get; private set; }
    }


    /// <summary>
    /// All four constructors funnel into the two-flag constructor, and any flag that is not
    /// supplied becomes the Default member of its enum.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : System.Attribute {

        public UsedImplicitlyAttribute() : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default) {}


        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags) : this(useKindFlags, ImplicitUseTargetFlags.Default) {}


        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags) : this(ImplicitUseKindFlags.Default, targetFlags) {}


        /// <summary>
        /// This is the only place where both flag values are assigned.
        /// </summary>
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags) {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }


        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        public ImplicitUseTargetFlags TargetFlags { get; private set; }

    }


    /// <summary>
    /// Can be applied to attributes to define custom attribute usage scenario.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Class)]
    public sealed class MeansImplicitUseAttribute : System.Attribute {

        /// <summary>
        /// Same constructor chain as UsedImplicitlyAttribute, where omitted flags become Default;
        /// the class itself is limited to other classes.
        /// </summary>
        public MeansImplicitUseAttribute() : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default) {}


        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags) : this(useKindFlags, ImplicitUseTargetFlags.Default) {}


        public MeansImplicitUseAttribute(ImplicitUseTargetFlags targetFlags) : this(ImplicitUseKindFlags.Default, targetFlags) {}


        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags) {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }


        [UsedImplicitly]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        [UsedImplicitly]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }

    }

    /// <summary>
    /// Declares no AttributeUsage, so the language defaults apply: any target, at most once,
    /// inherited. It carries MeansImplicitUse with its default flags.
    /// </summary>
    [MeansImplicitUse]
    public sealed class PublicAPIAttribute : System.Attribute {

        public PublicAPIAttribute() {}


        /// <summary>
        /// Stores the comment exactly as given.
        /// </summary>
        public PublicAPIAttribute([NotNull] string comment) {
            Comment = comment;
        }


        [NotNull]
        public string Comment { get; private set; }
    }


    [AttributeUsageAttribute(AttributeTargets.Parameter, Inherited = true)]
    public sealed class InstantHandleAttribute : System.Attribute {}


    /// <summary>
    /// Indicates that marked method is pure.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Method, Inherited = true)]
    public sealed class PureAttribute : System.Attribute {}


    /// <summary>
    /// Method or delegate parameter is just a path
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    public class PathReferenceAttribute : System.Attribute {

        public PathReferenceAttribute() {}

        /// <summary>
        /// This constructor's own parameter is marked with PathReference, the attribute being
        /// declared; the class is unsealed so the MVC area, partial-view and view attributes can
        /// derive from it.
        /// </summary>
        public PathReferenceAttribute([PathReference] string basePath) {
            BasePath = basePath;

        }


        [NotNull]
        public string BasePath { get; private set; }
    }


    /// <summary>
    /// The six LocationFormat attributes share one shape: assembly-level, repeatable, and a
    /// constructor that accepts a format string without storing it in any property.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Assembly, AllowMultiple=true)]
    public sealed class AspMvcAreaMasterLocationFormatAttribute : System.Attribute {
        public AspMvcAreaMasterLocationFormatAttribute(string format) {}
    }

    [AttributeUsageAttribute(AttributeTargets.Assembly, AllowMultiple=true)]
    public sealed class AspMvcAreaPartialViewLocationFormatAttribute : System.Attribute {
        public AspMvcAreaPartialViewLocationFormatAttribute(string format) {}
    }

    [AttributeUsageAttribute(AttributeTargets.Assembly, AllowMultiple=true)]
    public sealed class AspMvcAreaViewLocationFormatAttribute : System.Attribute {
        public AspMvcAreaViewLocationFormatAttribute(string format) {}
    }

    [AttributeUsageAttribute(AttributeTargets.Assembly, AllowMultiple=true)]
    public sealed class AspMvcMasterLocationFormatAttribute : System.Attribute {
        public AspMvcMasterLocationFormatAttribute(string format) {}
    }

    [AttributeUsageAttribute(AttributeTargets.Assembly, AllowMultiple=true)]
    public sealed class AspMvcPartialViewLocationFormatAttribute : System.Attribute {
        public AspMvcPartialViewLocationFormatAttribute(string format) {}
    }

    [AttributeUsageAttribute(AttributeTargets.Assembly, AllowMultiple=true)]
    public sealed class AspMvcViewLocationFormatAttribute : System.Attribute {
        public AspMvcViewLocationFormatAttribute(string format) {}
    }

    /// <summary>
    /// Usable on parameters and on methods; the anonymousProperty string is stored as given.
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Parameter | AttributeTargets.Method)]
    public sealed class AspMvcActionAttribute : System.Attribute {
        public AspMvcActionAttribute() {}

        public AspMvcActionAttribute([NotNull] string anonymousProperty) {
            AnonymousProperty = anonymousProperty;
        }


        [NotNull]
        public string AnonymousProperty { get; private set; }

    }


    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    public sealed class AspMvcAreaAttribute : PathReferenceAttribute {
        public AspMvcAreaAttribute() {}

        public AspMvcAreaAttribute([NotNull] string anonymousProperty) {
            AnonymousProperty = anonymousProperty;
        }


        [NotNull]
        public string AnonymousProperty { get; private set; }

    }

    /// <summary>
    /// Same shape as AspMvcActionAttribute: placed on parameters or methods, with an optional
    /// anonymousProperty string.
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Parameter | AttributeTargets.Method)]
    public sealed class AspMvcControllerAttribute : System.Attribute {
        public AspMvcControllerAttribute() {}

        public AspMvcControllerAttribute([NotNull] string anonymousProperty) {
            AnonymousProperty = anonymousProperty;
        }


        [NotNull]
        public string AnonymousProperty { get; private set; }

    }

    /// <summary>
    /// The master and model-type markers that follow are sealed, limited to parameters and carry no
    /// data.
    /// </summary>
    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : System.Attribute {}


    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : System.Attribute {}


    /// <summary>
    /// Mark parameter by this attribute to treat it as a "partial view", which will be rendered down the view 
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Parameter | AttributeTargets.Method)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute {}


    /// <summary>
    /// Unlike the parameter markers around it, this one targets classes and methods.
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : System.Attribute {}

    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : System.Attribute {}

    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : System.Attribute {}

    [AttributeUsageAttribute(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : System.Attribute {}

    /// <summary>
    /// Mark parameter by this attribute to treat it as a "view path" which will be rendered down the view 
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Parameter | AttributeTargets.Method)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute {}

    /// <summary>
    /// Targets parameters and properties, not methods.
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class AspMvcActionSelectorAttribute : System.Attribute {}


    [AttributeUsageAttribute(
        AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter,
        Inherited = true)]
    public sealed class HtmlElementAttributesAttribute : System.Attribute {
        /// <summary>
        /// Offers a parameterless form, unlike HtmlAttributeValueAttribute below, whose only
        /// constructor requires a name.
        /// </summary>
        public HtmlElementAttributesAttribute() {}


        public HtmlElementAttributesAttribute([NotNull] string name) {
            Name = name;
        }


        [NotNull]
        public string Name { get; private set; }
    }


    [AttributeUsageAttribute(
        AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter,
        Inherited = true)]
    public sealed class HtmlAttributeValueAttribute : System.Attribute {

        /// <summary>
        /// This is the only constructor, so a name is always supplied.
        /// </summary>
        public HtmlAttributeValueAttribute([NotNull] string name) {
            Name = name;
        }


        [NotNull]
        public string Name { get; private set; }
    }


    /// <summary>
    /// Razor attribute. Indicates that a parameter or a method is a Razor section.
    /// Us this attribute for custom wrappers similar to
    /// <c>System.Web.WebPages.WebPageBase.RenderSection(String)</c>.
    /// </summary>
    [AttributeUsageAttribute(
        AttributeTargets.Parameter | AttributeTargets.Method,
        Inherited = true)]
    public sealed class RazorSectionAttribute : System.Attribute {}
}
