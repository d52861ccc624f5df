// Stand-in for Google's reverse-geocoding service (not reachable here): a loopback HTTP server answering
// geocode/json?latlng=LAT,LNG in Google's JSON shape with the nearest place of a small table.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Geocoder
{
    public static class GeocodeServer
    {
        // Neighbourhood, city, state, country, postal code, latitude, longitude.
        static readonly string[][] places =
        {
            new[] { "Koramangala", "Bangalore", "Karnataka", "India", "560034", "12.9352", "77.6245" },
            new[] { "Indiranagar", "Bangalore", "Karnataka", "India", "560038", "12.9784", "77.6408" },
            new[] { "Whitefield", "Bangalore", "Karnataka", "India", "560066", "12.9698", "77.7500" },
            new[] { "Kothrud", "Pune", "Maharashtra", "India", "411038", "18.5074", "73.8077" },
            new[] { "Viman Nagar", "Pune", "Maharashtra", "India", "411014", "18.5679", "73.9143" },
        };
        static readonly string[] kinds = { "sublocality", "locality", "administrative_area_level_1", "country", "postal_code" };
        static string baseUrl;

        // Starts the server once; returns its base URL, e.g. "http://127.0.0.1:PORT/maps/api/".
        public static string Start()
        {
            lock (places)
            {
                if (baseUrl != null)
                    return baseUrl;
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                var listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/maps/api/");
                listener.Start();
                Task.Run(() => Serve(listener));
                return baseUrl = "http://127.0.0.1:" + port + "/maps/api/";
            }
        }

        static async Task Serve(HttpListener listener)
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                var json = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString["latlng"]);
                var body = Encoding.UTF8.GetBytes(json.ToString());
                context.Response.StatusCode = json["status"] == null ? 404 : 200;
                context.Response.ContentType = "application/json; charset=UTF-8";
                context.Response.ContentLength64 = body.Length;
                await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// No API key or other parameter is checked; the real service answers REQUEST_DENIED
        /// without a valid key.
        /// </summary>
        static JObject Answer(string path, string latlng)
        {
            double[] at = (latlng ?? "").Split(',').Select(s => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : double.NaN).ToArray();
            if (!path.EndsWith("/geocode/json"))
                return new JObject { ["error_message"] = "Not Found" };
            if (at.Length != 2 || at.Any(double.IsNaN))
                return new JObject { ["results"] = new JArray(), ["status"] = "INVALID_REQUEST" };
            double Distance(string[] p) => Math.Pow(double.Parse(p[5], CultureInfo.InvariantCulture) - at[0], 2)
                + Math.Pow((double.Parse(p[6], CultureInfo.InvariantCulture) - at[1]) * Math.Cos(at[0] * Math.PI / 180), 2);
            // Any valid coordinate gets the nearest table entry, however far away it is. Nearness
            // is the squared distance on a flat map, with longitude scaled by the cosine of
            // latitude. The real service answers with the actual address there or with
            // ZERO_RESULTS.
            var place = places.OrderBy(Distance).First();
            JObject Result(string[] names, string[] types) => new JObject
            {
                ["address_components"] = new JArray(names.Select((n, i) => new JObject
                {
                    ["long_name"] = n,
                    ["short_name"] = n,
                    ["types"] = types[i] == "route" || types[i] == "postal_code" ? new JArray(types[i]) : new JArray(types[i], "political")
                })),
                ["formatted_address"] = string.Join(", ", names.Take(names.Length - 2)) + " " + names[names.Length - 1] + ", " + names[names.Length - 2],
                ["geometry"] = new JObject { ["location"] = new JObject { ["lat"] = at[0], ["lng"] = at[1] }, ["location_type"] = "APPROXIMATE" },
                ["types"] = new JArray(types[0], "political")
            };
            var street = new[] { place[0] + " Main Road" }.Concat(place.Take(5)).ToArray();
            return new JObject
            {
                ["results"] = new JArray(Result(street, new[] { "route" }.Concat(kinds).ToArray()), Result(place.Take(5).ToArray(), kinds)),
                ["status"] = "OK"
            };
        }
    }
}
