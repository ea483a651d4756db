// The start: plays the game host's part and no more. Each argument Name=Value sets a map variable;
// it runs the script's Main() on the stand-in host and prints what the script asked for.
using System;

var script = new RMScript();
foreach (var arg in args) {
    var pair = arg.Split('=', 2);
    script.Variables[pair[0]] = pair.Length > 1 ? pair[1] : "";
}

script.Main();

foreach (var line in script.Lines)
    Console.WriteLine(line);
foreach (var trigger in script.Triggers) {
    Console.WriteLine($"Trigger {trigger.Name} (active: {trigger.Active}, loop: {trigger.Loop})");
    foreach (var line in trigger.Lines)
        Console.WriteLine("    " + line);
}
Console.WriteLine($"Status: {script.StatusText}");
