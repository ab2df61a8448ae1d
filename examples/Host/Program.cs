// Start: dotnet run --project examples/Host [SCENE] < commands
using System;

var host = new Host(args.Length > 0 ? args[0] : null);
Console.Write(host.Do(""));
for (string line; (line = Console.ReadLine()) != null;)
{
    try
    {
        Console.Write(host.Do(line));
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}
