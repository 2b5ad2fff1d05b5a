/*
 * Contract for objects filled from server JSON already parsed into a string-keyed dictionary, and
 * able to reset that data.
 */
using System.Collections.Generic;

public interface ILoadServerSourceData
{
    void LoadServerSource(Dictionary<string, object> jsonData);
    void ResetServerSource();
}
