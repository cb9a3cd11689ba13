/*
 * Builds and runs the web app. It registers Razor pages, the framework services, a SQLite-backed
 * context and the four entity services, then creates the database and maps the routes. Under
 * /api/country-data each entity gets a JSON list endpoint and an Excel download, and both read
 * their filters from the query string through Bind. The root path redirects to the countries page.
 */
using System.ComponentModel;
using Ixtetor.Galralin.CountryData;
using Ixtetor.Galralin.CountryData.Countries;
using Ixtetor.Galralin.CountryData.Districts;
using Ixtetor.Galralin.CountryData.Subdistricts;
using Ixtetor.Galralin.CountryData.Subdivisions;
using Ixtetor.Galralin.CountryData.Web.Menus;
using Ixtetor.Galralin.UI.Navigation;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.FileProviders;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorPages().AddViewLocalization();
// The context and the entity services are scoped, so every service in one request shares one
// context.
builder.Services.AddGalralin()
    .AddDbContext<CountryDataDbContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("Default")))
    .AddScoped<ICountriesAppService, CountriesAppService>()
    .AddScoped<ISubdivisionsAppService, SubdivisionsAppService>()
    .AddScoped<IDistrictsAppService, DistrictsAppService>()
    .AddScoped<ISubdistrictsAppService, SubdistrictsAppService>()
    .AddTransient<IMenuContributor, GalralinCountryDataMenuContributor>();

var app = builder.Build();
// Creates the schema from the model when the database does not exist yet; an existing database is
// left unchanged.
app.Services.CreateScope().ServiceProvider.GetRequiredService<CountryDataDbContext>().Database.EnsureCreated();
app.MapStaticAssets();
// Serves the files in the Pages folder as static content under the /Pages request path.
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(app.Environment.ContentRootPath + "/Pages"), RequestPath = "/Pages" });
// MapList adds its routes to this group, so every MapList call must come after this line.
var api = app.MapGroup("/api/country-data");
MapList<ICountriesAppService, GetCountriesInput, CountryDto>("countries");
MapList<ISubdivisionsAppService, GetSubdivisionsInput, SubdivisionWithNavigationPropertiesDto>("subdivisions");
MapList<IDistrictsAppService, GetDistrictsInput, DistrictWithNavigationPropertiesDto>("districts");
MapList<ISubdistrictsAppService, GetSubdistrictsInput, SubdistrictWithNavigationPropertiesDto>("subdistricts");
// Answers with districts in a default lookup request, ordered by name, as Id and name pairs.
api.MapGet("subdistricts/district-lookup", (ISubdistrictsAppService service) => service.GetDistrictLookupAsync(new()));
app.MapGet("/", () => Results.Redirect("/CountryData/Countries"));
app.MapRazorPages();
app.Run();

// Maps GET on the entity route to the paged list, and GET on entity route plus /as-excel-file to
// an .xlsx download named after the route, such as countries.xlsx.
void MapList<TService, TInput, TRow>(string entities) where TService : ICountryDataAppService<TInput, TRow> where TInput : new()
{
    api.MapGet(entities, (HttpRequest request, TService service) => service.GetListAsync(Bind<TInput>(request)));
    api.MapGet(entities + "/as-excel-file", async (HttpRequest request, TService service) => Results.File(
        await service.GetListAsExcelFileAsync(Bind<TInput>(request)), "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", entities + ".xlsx"));
}

// Query values by property name; one that is empty or does not convert is left out.
static T Bind<T>(HttpRequest request) where T : new()
{
    var input = new T();
    // Only properties whose name has a non-empty query value are set, so an absent filter keeps
    // its default and applies no condition.
    foreach (var property in typeof(T).GetProperties().Where(property => !string.IsNullOrEmpty(request.Query[property.Name])))
    {
        try
        {
            // Converts with the invariant culture, so NumericCodeFilterMin=40 gives 40. A value
            // such as abc makes the converter throw; the catch below swallows it and leaves the
            // property at its default.
            property.SetValue(input, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(request.Query[property.Name]));
        }
        catch (Exception)
        {
        }
    }
    return input;
}
