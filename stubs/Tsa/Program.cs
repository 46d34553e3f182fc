// Stand-in for a timestamp authority, as a program: dotnet run --project stubs/Tsa -- [prefix]
// listens at the prefix (http://localhost:50079/ when none is given) until the process is stopped.
var prefix = args.FirstOrDefault() ?? "http://localhost:50079/";
using var authority = new Tsa.TimeStampAuthority(prefix);
Console.WriteLine("Listening on " + prefix);
await Task.Delay(Timeout.Infinite);
