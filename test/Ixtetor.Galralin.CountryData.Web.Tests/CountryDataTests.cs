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
    private readonly string _database = Path.GetTempFileName();
    private HttpClient _client;

    public CountryDataTests() => Start();

    private void Start(params string[] settings) => _client = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
    {
        builder.UseSetting("ConnectionStrings:Default", "Data Source=" + _database);
        Array.ForEach(settings.Chunk(2).ToArray(), setting => builder.UseSetting(setting[0], setting[1]));
    }).CreateClient(new() { AllowAutoRedirect = false });

    private async Task<HttpResponseMessage> PostAsync(string url, params string[] fields)
    {
        var token = Regex.Match(await _client.GetStringAsync("/CountryData/Countries/CreateModal"), "Token\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;
        return await _client.PostAsync(url, new FormUrlEncodedContent([.. fields.Append("__RequestVerificationToken").Append(token).Chunk(2)
            .Select(field => KeyValuePair.Create(field[0], field[1]))]));
    }

    private async Task<JsonElement[]> ListAsync(string query) =>
        [.. JsonDocument.Parse(await _client.GetStringAsync("/api/country-data/" + query)).RootElement.GetProperty("items").EnumerateArray()];

    private async Task<string> ExcelAsync(string query) => new StreamReader(new ZipArchive(await _client.GetStreamAsync(
        "/api/country-data/" + query.Replace("?", "/as-excel-file?"))).GetEntry("xl/worksheets/sheet1.xml").Open()).ReadToEnd();

    // Creates rows through the create modal, Code and Name set to each name, and returns their ids.
    private async Task<string[]> CreateAsync(string entities, string entity, string parent, string[] parentIds, params string[] names)
    {
        for (var i = 0; i < names.Length; i++)
        {
            var fields = new[] { entity + ".Code", names[i], entity + ".Name", names[i], $"{entity}.{parent}Id", parentIds?[i] };
            Assert.Equal(HttpStatusCode.NoContent, (await PostAsync($"/CountryData/{entities}/CreateModal", fields)).StatusCode);
        }
        var rows = await ListAsync(entities.ToLower());
        return [.. names.Select(name => rows.Select(row => parent == null ? row : row.GetProperty(entity.ToLower()))
            .Single(row => row.GetProperty("name").GetString() == name).GetProperty("id").GetString())];
    }

    private Task<string[]> CountriesAsync() => CreateAsync("Countries", "Country", null, null, "First", "Second");

    // Jobs 4 to 6: rows under two parents, filtered by parent and by the search box, one moved to the other parent
    // in the edit modal, the export, and a row without its required field refused.
    private async Task ChildJobAsync(string entities, string entity, string parent, string[] parentIds, string required)
    {
        var pages = $"/CountryData/{entities}/";
        var api = entities.ToLower();
        var alpha = (await CreateAsync(entities, entity, parent, parentIds, "Alpha", "Beta"))[0];
        Assert.Single(await ListAsync($"{api}?{parent}IdFilter={parentIds[0]}&FilterText=lph"));
        Assert.Contains($"selected=\"selected\" value=\"{parentIds[0]}\"", await _client.GetStringAsync(pages + "EditModal?id=" + alpha));
        await PostAsync(pages + "EditModal?id=" + alpha, entity + ".Code", "A", entity + ".Name", "Alpha", $"{entity}.{parent}Id", parentIds[1]);
        Assert.Equal(2, (await ListAsync($"{api}?{parent}IdFilter={parentIds[1]}")).Length);
        Assert.Matches("Alpha.*Second", await ExcelAsync(api + "?FilterText=lph"));
        var refused = await PostAsync(pages + "CreateModal", $"{entity}.{required}", "Gamma", $"{entity}.{parent}Id", parentIds[0]);
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Equal(2, (await ListAsync(api)).Length);
    }

    [Fact]
    public async Task Start_menu_and_permissions()
    {
        Assert.Equal("/CountryData/Countries", (await _client.GetAsync("/")).Headers.Location.OriginalString);
        Assert.Matches("Country data(.|\n)*Countries\"(.|\n)*Subdivisions\"(.|\n)*Districts\"(.|\n)*Subdistricts\"(.|\n)*NewCountryButton",
            await _client.GetStringAsync("/CountryData/Countries"));
        Start("Permissions:0", "none", "Permissions:1", "none");
        Assert.DoesNotMatch("Countries\"|NewCountryButton", await _client.GetStringAsync("/CountryData/Countries"));
    }

    [Fact]
    public async Task Countries_job()
    {
        Assert.Equal(HttpStatusCode.BadRequest, (await PostAsync("/CountryData/Countries/CreateModal", "Country.Code", "X")).StatusCode);
        Assert.Empty(await ListAsync("countries"));
        var france = (await CreateAsync("Countries", "Country", null, null, "France"))[0];
        await PostAsync("/CountryData/Countries/CreateModal", "Country.NumericCode", "276", "Country.Code", "DEU", "Country.Name", "Germany", "Country.CurrencyCode", "EUR");
        Assert.Equal("Germany", Assert.Single(await ListAsync("countries?FilterText=UR&NumericCodeFilterMax=abc")).GetProperty("name").GetString());
        Assert.Contains("value=\"France\"", await _client.GetStringAsync("/CountryData/Countries/EditModal?id=" + france));
        await PostAsync("/CountryData/Countries/EditModal?id=" + france, "Country.Code", "FRA", "Country.Name", "Republic");
        Assert.Single(await ListAsync("countries?NumericCodeFilterMin=1"));
        Assert.DoesNotMatch("Germany|France", await ExcelAsync("countries?NameFilter=Republic"));
    }

    [Fact]
    public async Task Subdivisions_job()
    {
        var countries = await CountriesAsync();
        Assert.Contains($"\"{countries[1]}\">Second", await _client.GetStringAsync("/CountryData/Subdivisions"));
        await ChildJobAsync("Subdivisions", "Subdivision", "Country", countries, "Code");
    }

    [Fact]
    public async Task Districts_job() => await ChildJobAsync("Districts", "District", "Subdivision",
        await CreateAsync("Subdivisions", "Subdivision", "Country", await CountriesAsync(), "First", "Second"), "Name");

    [Fact]
    public async Task Subdistricts_job_and_filter_redirect()
    {
        var subdivisions = await CreateAsync("Subdivisions", "Subdivision", "Country", await CountriesAsync(), "S1", "S2");
        var districts = await CreateAsync("Districts", "District", "Subdivision", subdivisions, "First", "Second");
        Assert.Equal(2, (await ListAsync("subdistricts/district-lookup")).Length);
        await ChildJobAsync("Subdistricts", "Subdistrict", "District", districts, "Name");
        string[] filters = ["NumericCodeFilterMin", "1", "NumericCodeFilterMax", "9", "CodeFilter", "A", "NameFilter", "Al", "DistrictIdFilter", districts[0]];
        foreach (var handler in new[] { "", "?handler=Search" })
        {
            var location = (await PostAsync("/CountryData/Subdistricts" + handler, filters)).Headers.Location.OriginalString;
            Assert.All(filters.Chunk(2), filter => Assert.Contains($"{filter[0]}={filter[1]}", location));
            var page = await _client.GetStringAsync(location);
            Assert.All(filters.SkipLast(2).Chunk(2), filter => Assert.Matches($"name=\"{filter[0]}\"[^>]* value=\"{filter[1]}\"", page));
        }
    }
}
