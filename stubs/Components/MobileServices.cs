// Stand-in for the Azure Mobile Services client and its backend (neither can be had here): tables held in memory.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Android.Host;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.WindowsAzure.MobileServices
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CreatedAtAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class UpdatedAtAttribute : Attribute
    {
    }

    public class MobileServiceClient
    {
        // Nothing goes over the network: the backend below answers in this process.
        public MobileServiceClient(string applicationUrl, string applicationKey)
        {
        }

        public IMobileServiceTable<T> GetTable<T>() => new MobileServiceTable<T>(x => true);

        public async Task<T> InvokeApiAsync<T>(string apiName, HttpMethod method, IDictionary<string, string> parameters)
        {
            return (await InvokeApiAsync(apiName, method, parameters)).ToObject<T>();
        }

        public Task<JToken> InvokeApiAsync(string apiName, HttpMethod method, IDictionary<string, string> parameters)
        {
            return Backend.Call(() => Backend.Api(apiName + " " + method.Method, parameters ?? new Dictionary<string, string>()));
        }
    }

    public interface IMobileServiceTableQuery<T>
    {
        IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate);
        Task<List<T>> ToListAsync();
        Task<MobileServiceCollection<T, T>> ToCollectionAsync();
    }

    public interface IMobileServiceTable<T> : IMobileServiceTableQuery<T>
    {
        Task InsertAsync(T instance);
        Task UpdateAsync(T instance);
    }

    public class MobileServiceCollection<TTable, TCollection> : ObservableCollection<TCollection>
    {
        /// <summary>
        /// It is filled once from a finished list, while the real collection is built from a query
        /// and loads its rows itself.
        /// </summary>
        internal MobileServiceCollection(IEnumerable<TCollection> items) : base(items)
        {
        }
    }

    class MobileServiceTable<T> : IMobileServiceTable<T>
    {
        readonly Func<T, bool> filter;

        public MobileServiceTable(Func<T, bool> filter)
        {
            this.filter = filter;
        }

        // The server evaluates the query on its rows; a null field there fails the test instead of throwing.
        public IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate)
        {
            // The predicate is compiled and run here, so it accepts expressions the real client
            // could not translate into a query and would reject.
            var test = predicate.Compile();
            return new MobileServiceTable<T>(x =>
            {
                try
                {
                    return filter(x) && test(x);
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// All matching rows come back at once, while the service returns one page of at most 50
        /// unless the query asks for more.
        /// </summary>
        public Task<List<T>> ToListAsync() => Backend.Call(() => Backend.Rows<T>().Where(filter).ToList());

        public async Task<MobileServiceCollection<T, T>> ToCollectionAsync() => new MobileServiceCollection<T, T>(await ToListAsync());

        public Task InsertAsync(T instance) => Backend.Call(() => Backend.Write(instance, true));

        public Task UpdateAsync(T instance) => Backend.Call(() => Backend.Write(instance, false));
    }

    // The backend: tables named by the app's classes, rows as JSON objects with an "id", the server scripts'
    // rules (points, counts, registration and referral codes) and the custom APIs Cities, QuestionApi, Chat and Deal.
    public static class Backend
    {
        // Points as the app's CustomDeclaration names them: QUESTION_ASKED, ANSWERED_QUERY, ANSWER_RATED.
        const int QuestionAsked = 3, AnsweredQuery = 5, AnswerRated = 2;
        // The "extra 50 reward points" the invite messages promise for a friend's referral code.
        const int Referral = 50;
        static readonly object gate = new object();
        static Dictionary<string, List<JObject>> tables = new Dictionary<string, List<JObject>>();

        // Replaces all tables with those of the file: { "UserItem": [ {..}, ..], "QuestionItem": [..] }.
        public static void Load(string jsonFile)
        {
            lock (gate)
            {
                tables = JObject.Parse(File.ReadAllText(jsonFile)).Properties()
                    .ToDictionary(p => p.Name, p => p.Value.Children<JObject>().ToList());
            }
        }

        // Writes all tables to a file of the same shape, so that the phone program's backend keeps its data.
        public static void Save(string jsonFile)
        {
            lock (gate)
            {
                File.WriteAllText(jsonFile, JObject.FromObject(tables).ToString());
            }
        }

        // The stored rows of T's table, navigation properties filled.
        public static List<T> Rows<T>()
        {
            lock (gate)
            {
                return Table(typeof(T).Name).Select(r => Full(r).ToObject<T>()).ToList();
            }
        }

        // Runs a request after the caller's current step, as a network call would; offline it fails.
        internal static async Task<R> Call<R>(Func<R> request)
        {
            await Task.Yield();
            if (!Phone.Settings.Network)
                throw new WebException("Unable to connect to the remote server", WebExceptionStatus.ConnectFailure);
            lock (gate)
            {
                return request();
            }
        }

        static List<JObject> Table(string name)
        {
            if (!tables.TryGetValue(name, out var rows))
                tables[name] = rows = new List<JObject>();
            return rows;
        }

        static JObject Find(string table, string id) => Table(table).FirstOrDefault(r => (string)r["id"] == id);

        static JObject Find(string id) => tables.Values.SelectMany(t => t).FirstOrDefault(r => id != null && (string)r["id"] == id);

        // A copy of the row with each "X" filled from the row its "XId" names (ids are unique over all tables).
        static JObject Full(JObject row, int depth = 3)
        {
            if (row == null)
                return null;
            var full = (JObject)row.DeepClone();
            foreach (var p in row.Properties().Where(p => depth > 0 && p.Name.Length > 2 && p.Name.EndsWith("Id")))
            {
                var target = Find((string)p.Value);
                if (target != null)
                    full[p.Name.Substring(0, p.Name.Length - 2)] = Full(target, depth - 1);
            }
            return full;
        }

        static void Count(JObject row, string field, int add)
        {
            if (row != null)
                row[field] = ((int?)row[field] ?? 0) + add;
        }

        static string NewId() => Guid.NewGuid().ToString();

        // Stores the plain fields of the item (not nested objects), then writes the stored row back into it.
        internal static object Write(object item, bool insert)
        {
            var type = item.GetType();
            // Created and updated times come from this machine's local clock, while the service
            // stamps them itself in UTC.
            var now = DateTime.Now;
            var row = new JObject();
            foreach (var p in type.GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                var name = p.Name.ToLower() == "id" ? "id" : p.Name;
                if (p.IsDefined(typeof(UpdatedAtAttribute)) || (insert && p.IsDefined(typeof(CreatedAtAttribute))))
                    row[name] = now;
                else if (p.PropertyType.IsValueType || p.PropertyType == typeof(string))
                    row[name] = p.GetValue(item) is object value ? JToken.FromObject(value) : JValue.CreateNull();
            }
            var table = Table(type.Name);
            JObject stored;
            if (insert)
            {
                if (string.IsNullOrEmpty((string)row["id"]))
                    row["id"] = NewId();
                table.Add(stored = row);
                if (type.Name == "QuestionItem")
                {
                    var author = Find("UserItem", (string)row["ById"]);
                    Count(author, "Points", QuestionAsked);
                    Count(author, "NumberOfQueries", 1);
                }
                else if (type.Name == "AnswerItem")
                {
                    var author = Find("UserItem", (string)row["ById"]);
                    Count(author, "Points", AnsweredQuery);
                    Count(author, "NumberOfAnswers", 1);
                    var question = Find("QuestionItem", (string)row["ForQuestionId"]);
                    Count(question, "NumberOfAnswers", 1);
                    if (question != null)
                    {
                        question["IsAnswered"] = true;
                        question["UpdatedAt"] = now;
                    }
                }
                else if (type.Name == "UserItem")
                {
                    if (Table("UserItem").Any(u => u != row && !Same(row["ReferalCode"], "") && Same(u["RegistrationCode"], (string)row["ReferalCode"])))
                        Count(row, "Points", Referral);
                    row["RegistrationCode"] = NewId().Substring(0, 6).ToUpper();
                }
            }
            else
            {
                stored = Find(type.Name, (string)row["id"]) ?? throw new InvalidOperationException("The request could not be completed.  (Not Found)");
                if (type.Name == "AnswerItem" && ((double?)stored["Rating"] ?? 0) == 0 && ((double?)row["Rating"] ?? 0) > 0)
                    Count(Find("UserItem", (string)stored["ById"]), "Points", AnswerRated);
                foreach (var p in row.Properties())
                    stored[p.Name] = p.Value;
            }
            JsonSerializer.CreateDefault().Populate(stored.CreateReader(), item);
            return item;
        }

        static bool Same(JToken a, string b) => string.Equals(((string)a ?? "").Trim(), (b ?? "").Trim(), StringComparison.OrdinalIgnoreCase);

        internal static JToken Api(string call, IDictionary<string, string> args)
        {
            string Arg(string key) => args.TryGetValue(key, out var v) ? v : null;
            switch (call)
            {
                case "Cities GET":
                    return JArray.FromObject(Table("UserItem").Where(u => !Same(u["BaseLocation"], ""))
                        .GroupBy(u => ((string)u["BaseLocation"]).Trim().ToLower())
                        .Select(g => new { City = ((string)g.First()["BaseLocation"]).Trim(), NoOfUsers = g.Count() }));
                case "QuestionApi GET":
                    return new JArray(Table("QuestionItem").Where(q => Same(q["AtLocation"], Arg("location"))).Select(q => Full(q)));
                case "Chat GET":
                    return new JObject
                    {
                        ["Question"] = Full(Find("QuestionItem", Arg("QuestionId"))),
                        ["Answer"] = Full(Find("AnswerItem", Arg("AnswerId"))),
                        ["FromUser"] = Full(Find("UserItem", Arg("FromUserId"))),
                        ["ToUser"] = Full(Find("UserItem", Arg("ToUserId")))
                    };
                case "Chat POST":
                    var header = Table("ChatHeaderItem").FirstOrDefault(h => (string)h["QuestionId"] == Arg("QuestionId") && (string)h["AnswerId"] == Arg("AnswerId"));
                    if (header == null)
                        Table("ChatHeaderItem").Add(header = new JObject { ["id"] = NewId(), ["QuestionId"] = Arg("QuestionId"), ["AnswerId"] = Arg("AnswerId") });
                    var message = new JObject
                    {
                        ["id"] = NewId(), ["ChatHeaderItemId"] = header["id"], ["ChatMessage"] = Arg("MessageContent"),
                        ["FromUserId"] = Arg("FromUserId"), ["ToUserId"] = Arg("ToUserId"), ["CreatedAt"] = DateTime.Now
                    };
                    Table("ChatFooterItem").Add(message);
                    return message;
                case "Deal POST":
                    return Deal(Find("UserItem", Arg("Userid")), Find("CouponHeaderItem", Arg("CouponHeaderId")), Arg("PointsToDeduct"));
            }
            throw new InvalidOperationException("The request could not be completed.  (Not Found)");
        }

        // Cashes a coupon for the points the app sends: "T/<coupon code>", else "F/" and D (deleted), I (inactive),
        // E (expired), U (none left), IP (too few points left), VE (unknown user).
        static string Deal(JObject user, JObject coupon, string pointsToDeduct)
        {
            var now = DateTime.Now;
            if (coupon == null)
                return "F/D";
            if ((bool?)coupon["IsActive"] != true)
                return "F/I";
            if ((DateTime?)coupon["ValidFrom"] > now || (DateTime?)coupon["ValidTo"] < now)
                return "F/E";
            int used = (int?)coupon["NumberOfUsedCoupons"] ?? 0;
            if (used >= ((int?)coupon["Quantity"] ?? 0))
                return "F/U";
            if (user == null)
                return "F/VE";
            int points = int.Parse(pointsToDeduct ?? "0");
            // Points stay as earned; what is cashed is counted apart, and only the rest can be spent.
            if (((int?)user["Points"] ?? 0) - ((int?)user["PointsCashed"] ?? 0) < points)
                return "F/IP";
            Count(user, "PointsCashed", points);
            Count(coupon, "NumberOfUsedCoupons", 1);
            var code = coupon["Code"] + "-" + (used + 1);
            Table("CouponFooterItem").Add(new JObject
            {
                ["id"] = NewId(), ["ForCouponId"] = coupon["id"], ["CouponUniqueId"] = code,
                ["UsedById"] = user["id"], ["UsedOn"] = now, ["IsUsed"] = true
            });
            return "T/" + code;
        }
    }
}
