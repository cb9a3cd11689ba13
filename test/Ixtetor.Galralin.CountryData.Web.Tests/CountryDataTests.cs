/*
 * Runs the web program in memory through WebApplicationFactory, points it at a fresh database file
 * per test instance, and drives its pages and country-data API over HTTP. Form posts first scrape
 * an antiforgery token, JSON lists are read from the API's items array, and Excel exports are
 * unzipped to their first sheet's XML. CreateAsync builds a chain of parent rows level by level,
 * so the tests for deeper entities can post children under known parent ids.
 */
using System.IO.Compression;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace Ixtetor.Galralin.CountryData.Web.Tests;

// Each test runs the real program on its own temporary database.
public class CountryDataTests
{
    /// <summary>
    /// Hierarchy order: the entity at index level has its parent at level - 1.
    /// </summary>
    private static readonly string[] Entities = ["Country", "Subdivision", "District", "Subdistrict"];
    private readonly string _database = Path.GetTempFileName();
    private HttpClient _client;

    public CountryDataTests() => Start();

    /// <summary>
    /// Building a new factory replaces the client but keeps the same database file. Each index
    /// given empties the setting Permissions:index. Redirects are not followed, so tests can read
    /// Location headers.
    /// </summary>
    private void Start(params string[] permissionsLeftOut) => _client = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
    {
        builder.UseSetting("ConnectionStrings:Default", "Data Source=" + _database);
        Array.ForEach(permissionsLeftOut, index => builder.UseSetting("Permissions:" + index, ""));
    }).CreateClient(new() { AllowAutoRedirect = false });

    private async Task<HttpResponseMessage> PostAsync(string url, params string[] fields)
    {
        // A fresh token is taken from the country create modal on every post; the client sends
        // back the factory's cookies, so the token and its cookie pair up.
        var token = Regex.Match(await _client.GetStringAsync("/CountryData/Countries/CreateModal"), "Token\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;
        // Fields alternate name and value; the token pair is appended and Chunk(2) pairs them,
        // e.g. ["Country.Code", "X"] plus the token gives two form fields.
        return await _client.PostAsync(url, new FormUrlEncodedContent([.. fields.Append("__RequestVerificationToken").Append(token).Chunk(2)
            .Select(field => KeyValuePair.Create(field[0], field[1]))]));
    }

    private async Task<JsonElement[]> ListAsync(string query) =>
        [.. JsonDocument.Parse(await _client.GetStringAsync("/api/country-data/" + query)).RootElement.GetProperty("items").EnumerateArray()];

    /// <summary>
    /// Puts /as-excel-file before the query, e.g. "countries?NameFilter=Republic" becomes
    /// "/api/country-data/countries/as-excel-file?NameFilter=Republic"; the query needs a "?" for
    /// this. The response is read as a zip archive.
    /// </summary>
    private async Task<string> ExcelAsync(string query) => new StreamReader(new ZipArchive(await _client.GetStreamAsync(
        "/api/country-data/" + query.Replace("?", "/as-excel-file?"))).GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();

    // Rows First and Second on each level up to levels, each under the parent of its name; returns the last level's ids.
    private async Task<string[]> CreateAsync(int levels)
    {
        string[] ids = null;
        for (var level = 0; level < levels; level++)
        {
            // "Country" becomes "Countries"; the other names just take an "s". At level 0 the
            // parent is empty, so the parent field is "Country.Id" with a null value.
            string entity = Entities[level], parent = level > 0 ? Entities[level - 1] : "", entities = entity.Replace("y", "ie") + "s";
            await PostAsync($"/CountryData/{entities}/CreateModal", entity + ".Code", "F", entity + ".Name", "First", $"{entity}.{parent}Id", ids?[0]);
            await PostAsync($"/CountryData/{entities}/CreateModal", entity + ".Code", "S", entity + ".Name", "Second", $"{entity}.{parent}Id", ids?[1]);
            // Below level 0 each row nests its entity under the lowercase entity name. The ids
            // keep the order the list returns, and the next level puts First under ids[0] and
            // Second under ids[1].
            ids = [.. (await ListAsync(entities.ToLower())).Select(row => (level > 0 ? row.GetProperty(entity.ToLower()) : row).GetProperty("id").GetString())];
        }
        return ids;
    }

    [Fact]
    public async Task Start_menu_and_permissions()
    {
        Assert.Equal("/CountryData/Countries", (await _client.GetAsync("/")).Headers.Location.OriginalString);
        Assert.Matches("(?s)Country data.*Countries\".*Subdivisions\".*Districts\".*Subdistricts\".*NewCountryButton", await _client.GetStringAsync("/CountryData/Countries"));
        // Restarts with settings 0 and 1 emptied; the menu link and the new-country button must
        // then be gone.
        Start("0", "1");
        Assert.DoesNotMatch("Countries\"|NewCountryButton", await _client.GetStringAsync("/CountryData/Countries"));
    }

    [Fact]
    public async Task Countries_are_created_searched_edited_and_exported()
    {
        // Only Code is posted, so the create is expected to fail validation.
        Assert.Equal(HttpStatusCode.BadRequest, (await PostAsync("/CountryData/Countries/CreateModal", "Country.Code", "X")).StatusCode);
        var first = (await CreateAsync(1))[0];
        await PostAsync("/CountryData/Countries/CreateModal", "Country.NumericCode", "276", "Country.Code", "DEU", "Country.Name", "Germany", "Country.CurrencyCode", "EUR");
        // "UR" matches only Germany's currency code EUR, and the unparseable maximum must not drop
        // the row.
        Assert.Equal("Germany", Assert.Single(await ListAsync("countries?FilterText=UR&NumericCodeFilterMax=abc")).GetProperty("name").GetString());
        Assert.Contains("value=\"First\"", await _client.GetStringAsync("/CountryData/Countries/EditModal?id=" + first));
        await PostAsync("/CountryData/Countries/EditModal?id=" + first, "Country.Code", "FRA", "Country.Name", "Republic");
        // After the edit, Republic has no numeric code, so the minimum leaves only Germany.
        Assert.Single(await ListAsync("countries?NumericCodeFilterMin=1"));
        Assert.Matches("^((?!Germany|First).)*Republic((?!Second).)*$", await ExcelAsync("countries?NameFilter=Republic"));
    }

    // Parent and search filters, export with the parent's name, required field, parent options, edit moving the row to the other parent.
    [Theory]
    [InlineData(1, "Code")]
    [InlineData(2, "Name")]
    [InlineData(3, "Code")]
    public async Task Subdivisions_districts_and_subdistricts_are_created_filtered_edited_and_exported(int level, string required)
    {
        var parentIds = await CreateAsync(level);
        // For level 1 this gives the field "Subdivision.CountryId", the pages
        // "/CountryData/Subdivisions/" and the API path "subdivisions".
        string entity = Entities[level], parent = $"{entity}.{Entities[level - 1]}Id", pages = $"/CountryData/{entity}s/", api = entity.ToLower() + "s";
        Assert.Equal(HttpStatusCode.NoContent, (await PostAsync(pages + "CreateModal", entity + ".Code", "A", entity + ".Name", "Alpha", parent, parentIds[1])).StatusCode);
        var alpha = Assert.Single(await ListAsync($"{api}?{Entities[level - 1]}IdFilter={parentIds[1]}&FilterText=lph"));
        Assert.Matches("Alpha.*Second", await ExcelAsync(api + "?FilterText=lph"));
        // Only the field named by required and the parent are posted, so the other of Code and
        // Name is missing.
        Assert.Equal(HttpStatusCode.BadRequest, (await PostAsync(pages + "CreateModal", $"{entity}.{required}", "B", parent, parentIds[0])).StatusCode);
        Assert.Single(await ListAsync(api));
        // Levels 1 and 2 must show the Second parent's id on the index page; level 3 reads it from
        // the last item of the district lookup.
        Assert.Contains(parentIds[1], level < 3 ? await _client.GetStringAsync(pages) : (await ListAsync(api + "/district-lookup")).Last().ToString());
        var edit = pages + "EditModal?id=" + alpha.GetProperty(entity.ToLower()).GetProperty("id");
        Assert.Contains($"selected=\"selected\" value=\"{parentIds[1]}\"", await _client.GetStringAsync(edit));
        // The row is moved from the Second parent to the First.
        await PostAsync(edit, entity + ".Code", "A", entity + ".Name", "Moved", parent, parentIds[0]);
        Assert.Single(await ListAsync($"{api}?{Entities[level - 1]}IdFilter={parentIds[0]}&NameFilter=Moved"));
    }

    [Fact]
    public async Task Filters_posted_to_subdistricts_come_back_in_the_query_and_the_inputs()
    {
        string[] filters = ["NumericCodeFilterMin", "1", "NumericCodeFilterMax", "9", "CodeFilter", "A", "NameFilter", "Al", "DistrictIdFilter", Guid.NewGuid().ToString()];
        foreach (var handler in new[] { "", "?handler=Search" })
        {
            var location = (await PostAsync("/CountryData/Subdistricts" + handler, filters)).Headers.Location.OriginalString;
            Assert.All(filters.Chunk(2), filter => Assert.Contains($"{filter[0]}={filter[1]}", location));
            var page = await _client.GetStringAsync(location);
            // The last pair, DistrictIdFilter, is left out of the input check; only the other four
            // filters must come back as input values.
            Assert.All(filters.SkipLast(2).Chunk(2), filter => Assert.Matches($"name=\"{filter[0]}\"[^>]* value=\"{filter[1]}\"", page));
        }
    }
}
