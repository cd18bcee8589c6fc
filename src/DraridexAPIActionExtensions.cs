using System.ComponentModel;

/// <summary>
/// Extension class for Enum 'DraridexAPIAction'.
/// </summary>
public static class DraridexAPIActionExtensions
{
    /// <summary>
    /// Gets the Description attribute-value as a 'nick-name'.
    /// </summary>
    /// <returns>A <see cref='string'/> containing the action's descriptive 'NICK-NAME'.</returns>
    public static string GetId(
        this DraridexAPIAction val)
    {
        // Looks up the enum member's field by its name and reads only a directly declared
        // Description attribute, not inherited ones.
        var attribs = (val.GetType().GetField(val.ToString()).
            GetCustomAttributes(typeof(DescriptionAttribute), false)) as DescriptionAttribute[];
        // A member without a Description attribute yields an empty string rather than its name.
        return attribs.Length > 0 
            ? attribs[0].Description
            : string.Empty;
    }
}
