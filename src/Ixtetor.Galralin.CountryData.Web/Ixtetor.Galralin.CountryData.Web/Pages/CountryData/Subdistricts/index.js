fetch('/api/country-data/subdistricts/district-lookup').then(response => response.json()).then(lookup => {
    [{ id: '', displayName: '' }, ...lookup.items].forEach(district => DistrictIdFilter.add(new Option(district.displayName, district.id)));
    DistrictIdFilter.value = new URLSearchParams(location.search).get('DistrictIdFilter') ?? '';
    galralin.page('Subdistricts', row => [row.subdistrict.id, row.subdistrict.numericCode, row.subdistrict.code, row.subdistrict.name, row.district.name]);
});
