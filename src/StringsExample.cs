/*
 * Logs the signature of every public method of System.String through reflection, one line each, as
 * return type, name and a parenthesised parameter-type list.
 */
using UnityEngine;

using System;

[Serializable]
public class StringsExample : MonoBehaviour
{
    public StringsExample()
    {
    }

    public virtual new void Start()
    {
        Type toInspect = typeof(string);
        var methods = toInspect.GetMethods();
        int methodCount = methods.Length;
        for (int i = 0; i < methodCount;  i += 1)
        {
            string result = string.Format("{0} {1} (", methods[i].ReturnType, methods[i].Name);
            var parameters = methods[i].GetParameters();
            int parameterCount = parameters.Length;
            for (int j = 0; j < parameterCount; j += 1)
                result += string.Format("{0}{1}", parameters[j].ParameterType, j != (parameters.Length - 1) ? ", " : string.Empty);
            result += ")";
            Debug.Log(result);
        }
    }

    public virtual new void Main()
    {
    }
}
