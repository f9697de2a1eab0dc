/*
 * Declares three marker attributes that only properties may carry; they have no members and hold
 * no values, so only their presence on a property can be detected.
 */
using System;

namespace Alnefen.Bean
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeySAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class HtmlEncodeAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class MobileKeyDiffAttribute : Attribute
    {
    }
}
