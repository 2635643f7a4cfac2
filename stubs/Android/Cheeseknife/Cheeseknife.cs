// Stand-in for Cheeseknife (Com.Lilarcor.Cheeseknife): [InjectView] members are set by reflection from FindViewById and cleared by Reset.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Views;

namespace Com.Lilarcor.Cheeseknife
{
    /// <summary>Base of the injection attributes: the resource id of the view to inject.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public abstract class BaseInjectionAttribute : Attribute
    {
        protected BaseInjectionAttribute(int resourceId) { ResourceId = resourceId; }
        public int ResourceId { get; private set; }
    }

    /// <summary>Marks a field or property to receive the view with this id.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class InjectView : BaseInjectionAttribute
    {
        public InjectView(int resourceId) : base(resourceId) { }
    }

    public static class Cheeseknife
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Injects the activity's [InjectView] members from its content view.</summary>
        public static void Inject(Activity parent)
        {
            if (parent == null) throw new ArgumentNullException(nameof(parent));
            InjectViews(parent, id => parent.FindViewById(id));
        }

        /// <summary>Injects parent's [InjectView] members from the views under view (a fragment, holder or custom view).</summary>
        public static void Inject(object parent, View view)
        {
            if (parent == null) throw new ArgumentNullException(nameof(parent));
            if (view == null) throw new ArgumentNullException(nameof(view));
            InjectViews(parent, id => view.FindViewById(id));
        }

        /// <summary>Sets every [InjectView] member of target back to null.</summary>
        public static void Reset(object target)
        {
            if (target == null) return;
            foreach (var (member, _) in InjectedMembers(target.GetType()))
                SetMember(target, member, null);
        }

        static void InjectViews(object parent, Func<int, View> find)
        {
            foreach (var (member, attribute) in InjectedMembers(parent.GetType()))
            {
                View view = find(attribute.ResourceId);
                if (view != null && !MemberType(member).IsInstanceOfType(view))
                    throw new InvalidCastException(string.Format("Cheeseknife: view {0} (id {1}) is a {2}, which cannot be injected into {3}.{4} of type {5}.",
                        view.GetType().Name, attribute.ResourceId, view.GetType().FullName, member.DeclaringType.Name, member.Name, MemberType(member).FullName));
                SetMember(parent, member, view);
            }
        }

        /// <summary>The [InjectView] fields and settable properties of the type and its base types (a property overridden down the line counts once).</summary>
        static IEnumerable<(MemberInfo member, InjectView attribute)> InjectedMembers(Type type)
        {
            var seenProperties = new HashSet<string>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(Members))
                {
                    var attribute = field.GetCustomAttribute<InjectView>(false);
                    if (attribute != null) yield return (field, attribute);
                }
                foreach (var property in t.GetProperties(Members))
                {
                    var attribute = property.GetCustomAttribute<InjectView>(false);
                    if (attribute == null || property.GetSetMethod(true) == null || !seenProperties.Add(property.Name)) continue;
                    yield return (property, attribute);
                }
            }
        }

        static Type MemberType(MemberInfo member) => member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;

        static void SetMember(object target, MemberInfo member, object value)
        {
            if (member is FieldInfo field) field.SetValue(target, value);
            else ((PropertyInfo)member).GetSetMethod(true).Invoke(target, new[] { value });
        }
    }
}
