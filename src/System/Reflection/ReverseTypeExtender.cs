/*
 * Exposes several System.Type properties as extension methods, so calls written in method form,
 * such as type.IsClass(), compile against Type. Each method returns the property of the same name
 * and adds no logic.
 */
namespace System.Reflection
{
    /// <summary>
    /// Extensions class
    /// </summary>
    public static class ReverseTypeExtender
    {
        public static bool IsClass(this Type type) => type.IsClass;

        public static bool IsAbstract(this Type type) => type.IsAbstract;

        public static bool IsInterface(this Type type) => type.IsInterface;

        public static bool IsPrimitive(this Type type) => type.IsPrimitive;

        public static bool IsValueType(this Type type) => type.IsValueType;

        public static bool IsGenericType(this Type type) => type.IsGenericType;

        public static bool IsGenericParameter(this Type type) => type.IsGenericParameter;

        public static bool IsGenericTypeDefinition(this Type type) => type.IsGenericTypeDefinition;

        /// <summary>
        /// As with the property, this is null for object and for interfaces.
        /// </summary>
        public static Type BaseType(this Type type) => type.BaseType;

        public static Assembly Assembly(this Type type) => type.Assembly;
    }
}
