// Stands in for the app's web server: one route per service call of the app, answered from data.json, changes kept in memory.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace LeoServer;

public static class Server
{
    public static WebApplication Start(string url)
    {
        var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.ClearProviders();
        var app = builder.Build();

        void Map(string method, string route, Func<JsonNode, HttpContext, JsonNode, IResult> answer) =>
            app.MapMethods(route, new[] { method }, async (HttpContext http, string mobile, string token) =>
            {
                var body = method == "POST" ? await JsonNode.ParseAsync(http.Request.Body) : null;
                lock (data)
                {
                    var user = data["users"].AsArray().FirstOrDefault(u => (string)u["mobile"] == mobile && (string)u["token"] == token);
                    return user == null ? Results.Json(new { message = "Invalid mobile number or token." }, statusCode: 401) : answer(user, http, body);
                }
            });
        JsonNode Of(string key, JsonNode user) => data[key][(string)user["mobile"]];
        JsonNode Arg(string key, HttpContext http) => data[key][(string)http.Request.RouteValues["pgid"]];
        IResult Found(JsonNode node) => node == null ? Results.Json(new { message = "Not found." }, statusCode: 404) : Results.Json(node);
        IResult Claims(JsonNode user, string key) => (bool)user["claim_blocked"]
            ? Results.Json(new { message = "Claims are not available for this account." }, statusCode: 611)
            : Results.Json(new { return_result = Of(key, user) });

        Map("GET", "/ai_get_products/{mobile}/{token}", (user, http, body) => Results.Json(Of("products", user) ?? new JsonObject { ["isUserExist"] = false }));
        Map("GET", "/ai_get_riders/{mobile}/{token}", (user, http, body) => Results.Json(new { message = Of("riders", user).AsArray().Count == 0 ? "Error" : "OK", riders = Of("riders", user) }));
        Map("GET", "/ai_get_journey_info/{mobile}/{token}/{pgid}", (user, http, body) => Found(Arg("journeys", http)));
        Map("GET", "/ai_get_team_journey/{mobile}/{token}/{pgid}", (user, http, body) => Found(Arg("team_journeys", http)));
        Map("POST", "/ai_post_device_info/{mobile}/{token}", (user, http, body) =>
        {
            if (body?["device_id"] == null)
                return Results.Json(new { message = "No device id." }, statusCode: 400);
            user["device"] = body;
            return Results.Json(new { message = "OK" });
        });
        Map("GET", "/ai_profile/{mobile}/{token}", (user, http, body) => Results.Json(new
        {
            MobileNumber = user["mobile"],
            FirstName = user["first_name"],
            LastName = user["last_name"],
            Email = user["email"],
            ProfilePic = user["profile_pic"] == null ? "null" : http.Request.Scheme + "://" + http.Request.Host + "/resources/" + user["profile_pic"],
            CurrLang = user["system_lang"],
            UserName = user["user_name"],
            TokenID = user["token"]
        }));
        Map("GET", "/ai_available_plans/{mobile}/{token}", (user, http, body) => Results.Json(new { status = "OK", return_result = data["plans"] }));
        Map("GET", "/ai_life_journey_detail_with_referrals/{mobile}/{token}", (user, http, body) =>
        {
            var team = data["team_journeys"][Of("products", user)["data49"]["my_team_pgid"].ToString()];
            return Results.Json(new { status = "OK", message = team["referrals"].AsArray().Count == 0 ? "You have no referrals yet." : "OK", return_result = team });
        });
        Map("GET", "/ai_get_available_riders_claims/{mobile}/{token}", (user, http, body) => Claims(user, "riders"));
        Map("GET", "/ai_get_claim_status/{mobile}/{token}", (user, http, body) => Claims(user, "claims"));
        Map("GET", "/ai_get_notifications/{mobile}/{token}", (user, http, body) => Results.Json(Of("notifications", user) ?? new JsonArray()));
        Map("GET", "/ai_get_user_notifications/{mobile}/{token}", (user, http, body) => Results.Json(Of("user_notifications", user) ?? new JsonArray()));
        Map("POST", "/ai_update_notification/{mobile}/{token}", (user, http, body) => Results.Json(new { message = "OK" }));

        Map("GET", "/ai_get_my_team_journey/{mobile}/{token}", (user, http, body) => Found(Of("my_team_journeys", user)));
        Map("GET", "/ai_get_leo_side/{mobile}/{token}/{side}/{level}", (user, http, body) => Found(data["leo_sides"][(string)http.Request.RouteValues["side"]]?[(string)http.Request.RouteValues["level"]]));

        Map("GET", "/ai_get_cancel_status/{mobile}/{token}/{pgid}", (user, http, body) => Found(Arg("cancel_status", http)));
        app.MapGet("/resources/{id}", (string id) => data["resources"][id] == null ? Results.NotFound() : Results.Bytes(Convert.FromBase64String((string)data["resources"][id]), "image/png"));
        Map("GET", "/ai_get_contacts/{mobile}/{token}", (user, http, body) => Results.Json(Of("contacts", user) ?? new JsonArray()));
        JsonNode Contact(JsonNode user, JsonNode body) => Of("contacts", user).AsArray().FirstOrDefault(c => (int)c["contact_id"] == (int)body["contact_id"]);
        Map("POST", "/ai_move_all_contacts/{mobile}/{token}", (user, http, body) =>
        {
            foreach (var contact in Of("contacts", user).AsArray())
                contact["is_skipped"] = (bool)body["is_skipped"];
            return Results.Json(new { message = "OK" });
        });
        Map("POST", "/ai_delete_rejected_contact/{mobile}/{token}", (user, http, body) =>
        {
            var contact = Contact(user, body);
            if (contact == null)
                return Results.Json(new { message = "Contact not found." }, statusCode: 404);
            contact["is_skipped"] = false;
            return Results.Json(new { message = "OK" });
        });
        Map("POST", "/ai_change_contact_status/{mobile}/{token}", (user, http, body) =>
        {
            var contact = Contact(user, body);
            if ((string)body["access_token"] != (string)user["token"])
                return Results.Json(new { message = "Invalid access token." }, statusCode: 401);
            if (contact == null)
                return Results.Json(new { message = "Contact not found." }, statusCode: 404);
            contact["status"] = (int)body["status"];
            contact["retry_count"] = (int)body["retry_count"];
            return Results.Json(new { message = "OK" });
        });

        app.MapGet("/ai_get_marketing", () => Results.Json(data["marketing"]));
        app.MapPost("/ai_login", async (HttpContext http) =>
        {
            var body = await JsonNode.ParseAsync(http.Request.Body);
            lock (data)
            {
                var user = data["users"].AsArray().FirstOrDefault(u => (string)u["mobile"] == (string)body["UserName"]);
                if (user == null || (string)user["password"] != (string)body["Password"])
                    return Results.Json(new { isSuccess = false, message = "Wrong mobile number or password." }, statusCode: 401);
                if ((bool)user["inactive"])
                    return Results.Json(new { isSuccess = false, is_inactive = "true", user_email = user["email"], message = "This account is disabled." }, statusCode: 403);
                if (user["email_confirmed"]?.GetValue<bool>() == false)
                    return Results.Json(new { isSuccess = false, message = "A confirmation email has already been sent to your registered email address.", access_token = user["token"] });
                return Results.Json(new { isSuccess = true, message = "OK", plan_override = user["plan_override"], response_prod = Of("products", user), access_token = user["token"] });
            }
        });
        Map("POST", "/ai_email_verification/{mobile}/{token}", (user, http, body) =>
        {
            if ((string)body["code"] != (string)user["verification_code"])
                return Results.Json(new { isSuccess = false, message = "The verification code is wrong." });
            user["email_confirmed"] = true;
            return Results.Json(new { isSuccess = true, message = "Your e-mail address is confirmed." });
        });
        Map("GET", "/ai_resend_email/{mobile}/{token}", (user, http, body) =>
        {
            user["verification_code"] = Random.Shared.Next(100000).ToString("D5");
            Console.WriteLine("[mail] to " + user["email"] + ": your verification code is " + user["verification_code"]);
            return Results.Json(new { isSuccess = true, message = "A new code was sent to " + user["email"] + "." });
        });
        Map("POST", "/ai_accept_eula/{mobile}/{token}", (user, http, body) =>
        {
            user["eula_accepted"] = (bool)body["accepted"];
            return Results.Json(new { message = "OK" });
        });
        app.MapGet("/contact/count", (string token) =>
        {
            lock (data)
            {
                var user = data["users"].AsArray().FirstOrDefault(u => (string)u["token"] == token);
                return user == null ? Results.Json(new { message = "Invalid token." }, statusCode: 401) : Results.Json(new { count = Of("contacts", user).AsArray().Count });
            }
        });
        app.Start();
        return app;
    }

    public static void Main() => Start(Environment.GetEnvironmentVariable("VELREREX_SERVER") ?? "http://127.0.0.1:5080/").WaitForShutdown();
}
