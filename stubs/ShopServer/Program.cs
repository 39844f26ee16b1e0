// Stand-in for the shop's HTTP server (shared/shop-server.md §3): authorization, login, data sync,
// bill and log upload, member cards, pick-up orders and receipt QR codes, answered from its own state.
// Start: dotnet run --project stubs/ShopServer -- <port> [state folder]
// It listens on 127.0.0.1:<port>. The state folder (default: the program's own folder) holds
// shopdata.json (copied from the shipped one when absent; card balances and collected pick-up orders
// are written back to it) and uploads.json (what the till uploaded, one record per order).
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Unicode;

int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
string dir = Path.GetFullPath(args.Length > 1 ? args[1] : AppContext.BaseDirectory);
Directory.CreateDirectory(dir);
var store = new Store(dir, "127.0.0.1:" + port);

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls("http://127.0.0.1:" + port);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
string[] methods = { "GET", "POST" };
// 图片：二维码、商品图、轮播图、LOGO 都用同一张小 PNG
app.MapMethods("/img/{name}", methods, (string name) => Results.Bytes(Store.Png, "image/png"));
app.MapMethods("/pos/{a}/{b}", methods, async (HttpContext ctx, string a, string b) =>
{
    string body = await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
    string reply = store.Handle("/pos/" + a + "/" + b, body, ctx.Request.Headers["access-token"].ToString());
    return Results.Text(reply, reply.StartsWith("{") ? "application/json; charset=utf-8" : "text/plain; charset=utf-8");
});
Console.WriteLine("shop server on http://127.0.0.1:" + port + ", state in " + dir);
app.Run();

class Store
{
    public static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAIAAACQkWg2AAAAFklEQVR42mMwnnmGJMQwqmFUw/DVAABOoJgQ7g7UhgAAAABJRU5ErkJggg==");
    static readonly JsonSerializerOptions Wire = new() { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };
    static readonly JsonSerializerOptions Pretty = new() { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All), WriteIndented = true };
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    readonly string dataPath, uploadPath, host;
    readonly JsonArray uploads;
    readonly Dictionary<string, string> synced = new(); // user_id -> 上次同步的内容
    JsonObject data;
    DateTime stamp;

    public Store(string dir, string host)
    {
        this.host = host;
        dataPath = Path.Combine(dir, "shopdata.json");
        uploadPath = Path.Combine(dir, "uploads.json");
        if (!File.Exists(dataPath)) File.Copy(Path.Combine(AppContext.BaseDirectory, "shopdata.json"), dataPath);
        uploads = File.Exists(uploadPath) ? JsonNode.Parse(File.ReadAllText(uploadPath)).AsArray() : new JsonArray();
    }

    public string Handle(string path, string body, string token)
    {
        lock (this)
        {
            // 数据文件被手工修改后重新读入
            if (File.GetLastWriteTimeUtc(dataPath) != stamp)
            {
                data = JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
                stamp = File.GetLastWriteTimeUtc(dataPath);
                data["shop"]["shop_url"] = host;
            }
            var f = Form(body);
            if (token == "") token = Get(f, "access-token") != "" ? Get(f, "access-token") : Get(f, "access_token");
            if (token != S(data["access_token"]))
                return path == "/pos/order/poslogadd" ? "0" : Json(new JsonObject { ["state"] = "0", ["info"] = "access_token 无效", ["returnState"] = "0", ["returnData"] = new JsonObject { ["error_msg"] = "access_token 无效" } });
            var shop = data["shop"].AsObject();
            string seller = S(shop["seller_id"]);
            switch (path)
            {
                case "/pos/user/getshopinfo":
                    return Json(new JsonObject { ["state"] = "1", ["info"] = new JsonArray(shop.DeepClone()) });
                case "/pos/login/login":
                    var u = Rows("users").FirstOrDefault(x => S(x["nick_name"]) == Get(f, "username") && S(x["is_deleted"]) == "0" && S(x["is_lock"]) == "0");
                    if (u == null || !string.Equals(S(u["password"]), Get(f, "password"), StringComparison.OrdinalIgnoreCase))
                        return Json(new JsonObject { ["state"] = "0", ["info"] = "用户名或密码错误" });
                    return Json(new JsonObject { ["state"] = "1", ["info"] = new JsonObject { ["user_id"] = S(u["user_id"]), ["nick_name"] = S(u["nick_name"]), ["shop_id"] = S(shop["shop_id"]), ["seller_id"] = seller, ["employee_name"] = S(u["employee_name"]) } });
                case "/pos/update/upall":
                case "/pos/updatelog/uplist":
                    string all = Json(Sections(shop, seller));
                    // 增量同步：内容与上次发给该用户的相同时回空对象
                    if (path == "/pos/updatelog/uplist" && synced.TryGetValue(Get(f, "user_id"), out var last) && last == all) return "{}";
                    synced[Get(f, "user_id")] = all;
                    return all;
                case "/pos/order/carddebit":
                case "/pos/order/cardpay":
                case "/pos/order/recharge":
                    {
                        // cardpay 的付款码即会员卡号
                        string no = path == "/pos/order/cardpay" ? Get(f, "order_id") : Get(f, "member_card");
                        decimal? amount = path == "/pos/order/carddebit" ? -Dec(Get(f, "pay_price")) : path == "/pos/order/cardpay" ? -Dec(Get(f, "shifu")) : Dec(Get(f, "money")) + Dec(Get(f, "songmoney"));
                        string key = path == "/pos/order/carddebit" ? path + " " + Get(f, "order_id") + " " + no : null;
                        if (Card(no) == null) return Fail(path == "/pos/order/cardpay" ? "付款码不正确" : "会员卡不存在");
                        if (key == null || !Seen(key))
                        {
                            var cards = new Dictionary<string, decimal> { [no] = amount ?? 0 };
                            string err = amount == null ? "金额不正确" : Charge(cards);
                            if (err != null) return Fail(err);
                            Record(path, key, f, null);
                        }
                        if (path == "/pos/order/cardpay")
                            return Json(new JsonObject { ["returnState"] = "1", ["returnData"] = new JsonArray(new JsonObject { ["member_card"] = no }) });
                        return CardReply(no);
                    }
                case "/pos/order/checkordersn":
                    {
                        string id = Get(f, "order_id");
                        var p = Rows("pickups").FirstOrDefault(x => S(x["order_id"]) == id);
                        if (p == null) return Fail("订单不存在");
                        if (S(p["collected"]) == "1") return Fail("订单已提货");
                        p["collected"] = "1";
                        Save();
                        var o = p.DeepClone().AsObject();
                        o.Remove("order_id");
                        o.Remove("collected");
                        return Json(new JsonObject { ["returnState"] = "1", ["returnData"] = new JsonObject { [id] = o } });
                    }
                case "/pos/order/printorder":
                    return Json(new JsonObject { ["qrcode"] = S(shop["qrcode"]), ["qrcode_title"] = S(shop["qrcode_title"]), ["qrcode_description"] = S(shop["qrcode_description"]) });
                case "/pos/order/createorder":
                case "/pos/order/addrefundorder":
                case "/pos/stock/lossadd":
                case "/pos/order/refund":
                case "/pos/order/send":
                case "/pos/order/poslogadd":
                    {
                        JsonNode d = null;
                        try { d = f.ContainsKey("data") ? JsonNode.Parse(f["data"]) : null; } catch (JsonException) { }
                        string id = path == "/pos/order/poslogadd" ? S(d?["machine_code"]) + " " + S(d?["id"])
                            : path == "/pos/order/refund" ? Get(f, "order_id") : path == "/pos/order/send" ? Get(f, "orderno") : S(d?["order_id"]);
                        if (id.Trim() == "") return path == "/pos/order/poslogadd" ? "0" : Fail("缺少订单号");
                        // 会员卡：销售单扣款（已由 carddebit 扣过的单据不再扣），退货单退回卡内
                        var cards = new Dictionary<string, decimal>();
                        foreach (var pay in (d as JsonObject)?["pay_info"] as JsonArray ?? new JsonArray())
                            if (S(pay?["pay_type"]) == "8" && S(pay["member_card"]) != "" && S(pay["member_card"]) != "0")
                                cards[S(pay["member_card"])] = cards.GetValueOrDefault(S(pay["member_card"])) + (Dec(S(pay["pay_price"])) ?? 0);
                        if (!Seen(path + " " + id))
                        {
                            var change = new Dictionary<string, decimal>();
                            if (path == "/pos/order/createorder" && !uploads.Any(r => S(r["key"]).StartsWith("/pos/order/carddebit " + id + " ")))
                                foreach (var c in cards) change[c.Key] = -c.Value;
                            if (path == "/pos/order/addrefundorder")
                                foreach (var c in cards) change[c.Key] = Math.Abs(c.Value);
                            string err = Charge(change);
                            if (err != null) return path == "/pos/order/poslogadd" ? "0" : Fail(err);
                            Record(path, path + " " + id, f, d);
                        }
                        if (path == "/pos/order/poslogadd") return "1";
                        return cards.Count > 0 ? CardReply(cards.Keys.First()) : Json(new JsonObject { ["returnState"] = "1", ["returnData"] = new JsonObject { ["memcard_money"] = null, ["mobile"] = "" } });
                    }
                default:
                    return Fail("未知请求 " + path);
            }
        }
    }

    // 同步数据：各分区由当前数据生成，"img/..." 换成本服务器上的地址
    JsonObject Sections(JsonObject shop, string seller)
    {
        var users = Rows("users").Select(x => x.DeepClone().AsObject()).ToList();
        foreach (var x in users)
        {
            x["account_pwd"] = Md5(S(x["password"]) + seller);
            x.Remove("password");
        }
        var o = new JsonObject
        {
            ["shop_id"] = S(shop["shop_id"]),
            ["1"] = WithSeller("categories", seller),
            ["2"] = data["slides"].DeepClone(),
            ["4"] = new JsonArray(shop.DeepClone()),
            ["8"] = WithSeller("payments", seller),
            ["16"] = data["goods"].DeepClone(),
            ["32"] = WithSeller("units", seller),
            ["64"] = WithSeller(users, seller),
            ["128"] = new JsonObject { ["alipay"] = data["alipay"].DeepClone(), ["wxpay"] = data["wxpay"].DeepClone() },
            ["256"] = data["settings"].DeepClone()
        };
        return o;
    }

    JsonArray WithSeller(string name, string seller) => WithSeller(Rows(name).Select(x => x.DeepClone().AsObject()), seller);

    static JsonArray WithSeller(IEnumerable<JsonObject> rows, string seller)
    {
        var a = new JsonArray();
        foreach (var x in rows)
        {
            x["seller_id"] = seller;
            a.Add(x);
        }
        return a;
    }

    IEnumerable<JsonObject> Rows(string name) => data[name].AsArray().Select(x => x.AsObject());

    JsonObject Card(string no) => Rows("cards").FirstOrDefault(x => S(x["member_card"]) == no);

    // 先检查所有卡（存在且余额不小于零），再一起改余额并保存
    string Charge(Dictionary<string, decimal> change)
    {
        foreach (var c in change)
        {
            if (Card(c.Key) == null) return "会员卡不存在：" + c.Key;
            if (Dec(S(Card(c.Key)["memcard_money"])) + c.Value < 0) return "会员卡余额不足";
        }
        foreach (var c in change)
            Card(c.Key)["memcard_money"] = (Dec(S(Card(c.Key)["memcard_money"])) + c.Value).Value.ToString("0.00", Inv);
        if (change.Count > 0) Save();
        return null;
    }

    string CardReply(string no) => Json(new JsonObject { ["returnState"] = "1", ["returnData"] = new JsonObject { ["memcard_money"] = S(Card(no)?["memcard_money"]), ["mobile"] = S(Card(no)?["mobile"]) } });

    bool Seen(string key) => key != null && uploads.Any(r => S(r["key"]) == key);

    void Record(string path, string key, Dictionary<string, string> f, JsonNode d)
    {
        var form = new JsonObject();
        foreach (var kv in f) if (kv.Key != "data") form[kv.Key] = kv.Value;
        uploads.Add(new JsonObject { ["path"] = path, ["key"] = key, ["time"] = DateTime.Now.ToString("s"), ["form"] = form, ["data"] = d ?? (f.ContainsKey("data") ? f["data"] : null) });
        File.WriteAllText(uploadPath, uploads.ToJsonString(Pretty));
    }

    void Save()
    {
        File.WriteAllText(dataPath, data.ToJsonString(Pretty));
        stamp = File.GetLastWriteTimeUtc(dataPath);
    }

    string Json(JsonNode n) => n.ToJsonString(Wire).Replace("\"img/", "\"http://" + host + "/img/");

    static string Fail(string msg) => new JsonObject { ["returnState"] = "0", ["returnData"] = new JsonObject { ["error_msg"] = msg } }.ToJsonString(Wire);

    static string S(JsonNode n) => n?.ToString() ?? "";

    static string Get(Dictionary<string, string> f, string k) => f.TryGetValue(k, out var v) ? v : "";

    static decimal? Dec(string s) => decimal.TryParse(s, NumberStyles.Number, Inv, out var v) ? v : null;

    static string Md5(string s) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(s)));

    // 请求体不做 URL 编码：data= 取到 &create_time= 为止，其余按 & 和第一个 = 拆开
    static Dictionary<string, string> Form(string body)
    {
        var f = new Dictionary<string, string>();
        int d = ("&" + body).IndexOf("&data=");
        if (d >= 0)
        {
            int e = body.LastIndexOf("&create_time=");
            if (e < d) e = body.Length;
            f["data"] = body.Substring(d + 5, e - d - 5);
            body = body.Remove(d, e - d);
        }
        foreach (var part in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int i = part.IndexOf('=');
            if (i > 0) f[part[..i]] = part[(i + 1)..];
        }
        return f;
    }
}
