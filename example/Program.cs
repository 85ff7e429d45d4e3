using System;
using System.Linq;
using System.Reflection;
using NLISConnect;

/// <summary>
/// Plays the printer software: Example.exe METHOD ARG... calls that IDotNetInterface method of NLISConnectLib
/// with an argument for each parameter that is not out, and prints what it gives back.
/// </summary>
class Example
{
  static int Main(string[] args)
  {
    IDotNetInterface lib = new NLISConnectLib();
    MethodInfo method = typeof(IDotNetInterface).GetMethod(args[0]);
    ParameterInfo[] parameters = method.GetParameters();
    object[] values = new object[parameters.Length];
    int next = 1;

    for (int i = 0; i < parameters.Length; i++)
    {
      Type type = parameters[i].ParameterType;
      if (parameters[i].IsOut)
        continue;
      if (type == typeof(string[]).MakeByRefType())
      {
        values[i] = args.Skip(next).ToArray();
        next = args.Length;
      }
      else if (type == typeof(int))
        values[i] = int.Parse(args[next++]);
      else
        values[i] = next < args.Length ? args[next++] : "";
    }

    Console.WriteLine("Return: " + method.Invoke(lib, values));
    for (int i = 0; i < parameters.Length; i++)
    {
      if (parameters[i].ParameterType.IsByRef)
        Console.WriteLine(parameters[i].Name + ": " + (values[i] is string[] ? string.Join(", ", (string[])values[i]) : values[i]));
    }

    string lastError;
    lib.GetLastError(out lastError, 1000);
    Console.WriteLine("LastError: " + lastError);
    return 0;
  }
}
