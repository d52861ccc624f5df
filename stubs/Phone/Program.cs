// The phone program: starts the app on the phone stand-in (stubs/Android), prints each screen and takes typed
// commands, one a line. Usage: dotnet run --project stubs/Phone -- stubs/data/phone.json
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Host;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;

static class Program
{
    const string Help = "commands: click ID | type ID TEXT | check ID | select ID N | rate ID N | item LIST ROW [ID] | page ID N | scroll ID Y"
        + " | menu TITLE | dialog TEXT | dialog N | back | location LAT LNG | push key=value ... | network on|off | screen | quit";

    static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: Phone <settings.json>");
            return 2;
        }
        var file = Path.GetFullPath(args[0]);
        var settings = JsonConvert.DeserializeObject<PhoneSettings>(File.ReadAllText(file));
        settings.DataFolder = Path.GetFullPath(settings.DataFolder);
        // The backend keeps its data beside the phone's between runs; the sample data seeds it the first time.
        var state = Path.Combine(settings.DataFolder, "backend.json");
        settings.BackendData = Path.Combine(Path.GetDirectoryName(file), settings.BackendData);
        Backend.Load(File.Exists(state) ? state : settings.BackendData);
        SolneNia.Droid.Classes.CustomDeclaration.GeoCodeBaseUrl = Geocoder.GeocodeServer.Start();
        Phone.Start(typeof(SolneNia.Droid.Activities.SplashActivity).Assembly, settings);
        Console.Write(Phone.Screen(true));
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit")
            {
                break;
            }
            if (line == "")
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                Command(line);
                Directory.CreateDirectory(settings.DataFolder);
                Backend.Save(state);
                Console.Write(Phone.Screen(true));
            }
            catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        return 0;
    }

    static void Command(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string Rest(int from) => string.Join(" ", w.Skip(from));
        int N(int i) => int.Parse(w[i], CultureInfo.InvariantCulture);
        double D(int i) => double.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "click": Phone.Click(w[1]); break;
            case "type": Phone.Type(w[1], line.Substring(line.IndexOf(w[1], line.IndexOf(' ')) + w[1].Length).TrimStart()); break;
            case "check": Phone.Check(w[1]); break;
            case "select": Phone.Select(w[1], N(2)); break;
            case "rate": Phone.Rate(w[1], (float)D(2)); break;
            case "item": Phone.Item(w[1], N(2), w.Length > 3 ? w[3] : null); break;
            case "page": Phone.Page(w[1], N(2)); break;
            case "scroll": Phone.Scroll(w[1], N(2)); break;
            case "menu": Phone.Menu(Rest(1)); break;
            case "dialog":
                if (w.Length == 2 && int.TryParse(w[1], out var index))
                {
                    Phone.DialogItem(index);
                }
                else
                {
                    Phone.DialogButton(Rest(1));
                }
                break;
            case "back": Phone.Back(); break;
            case "location": Phone.Location(D(1), D(2)); break;
            case "push": Phone.Push(Pairs(w.Skip(1))); break;
            case "network": Phone.Network(w[1] == "on" ? true : w[1] == "off" ? false : throw new FormatException("network on|off")); break;
            case "screen": break;
            default: throw new ArgumentException("unknown command. " + Help);
        }
    }

    // key=value words; a word without '=' continues the previous value (values may hold spaces).
    static Dictionary<string, string> Pairs(IEnumerable<string> words)
    {
        var d = new Dictionary<string, string>();
        string last = null;
        foreach (var word in words)
        {
            int eq = word.IndexOf('=');
            if (eq > 0)
            {
                last = word.Substring(0, eq);
                d[last] = word.Substring(eq + 1);
            }
            else if (last != null)
            {
                d[last] += " " + word;
            }
        }
        return d;
    }
}
