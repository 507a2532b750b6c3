/*
 * Builds a URL query string: each parameter becomes name=value, prefixed '?' if it is the first
 * and '&' otherwise, and GetParameter returns the text built so far.
 */
using System.Text;

namespace JaldaTra.Domain.Common;

internal sealed class ParametersParser
{
/// <summary>
/// Appended verbatim, so the caller supplies any '?' or '&amp;' separator.
/// </summary>
internal void AddParameter(string parameterString)
{
_parameters.Append(parameterString);
}

internal void AddParameter(string name, string value)
{
AppendParameter(name.ToLower(), value);
}

internal void AddParameter(string name, bool value)
{
AppendParameter(name, value.ToString());
}

internal void AddParameter(string name, DateTime? value)
{
if (!value.HasValue)
{
return;
}
// Null dates add nothing; others are written to the second with a literal 'Z' appended.
AppendParameter(name.ToLower(), value.Value.ToString("yyyy-MM-ddTHH':'mm':'ssZ"));
}

internal void AddParameter(string name, int value)
{
AppendParameter(name.ToLower(), value.ToString());
}

internal void AddParameter(string name, IList<string> values)
{
// An empty list adds nothing; otherwise the values are comma-joined, e.g. name "Ids" with
// ["a","b"] gives "?ids=a,b" as the first parameter.
if (!values.Any())
return;
_parameters.Append(_parameters.Length == 0 ? "?" + name.ToLower() + "=" : "&" + name.ToLower() + "=");
_parameters.Append(string.Join(",", values));
}

internal string GetParameter()
{
return _parameters.ToString();
}

private readonly StringBuilder _parameters = new StringBuilder();

private void AppendParameter(string name,string value)
{
_parameters.Append(_parameters.Length == 0 ? "?" + name.ToLower() + "=" : "&" + name.ToLower() + "=");        
_parameters.Append(value);
}
}
