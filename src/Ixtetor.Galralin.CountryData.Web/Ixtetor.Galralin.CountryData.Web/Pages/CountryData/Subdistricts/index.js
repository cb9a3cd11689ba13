const reload = galralin.page('Subdistricts', row => [row.subdistrict.id, row.subdistrict.numericCode, row.subdistrict.code, row.subdistrict.name, row.district.name]);
fetch('/api/country-data/subdistricts/district-lookup').then(response => response.json()).then(lookup => {
    const select = document.getElementById('DistrictIdFilter');
    [{ id: '', displayName: '' }, ...lookup.items].forEach(district => select.add(new Option(district.displayName, district.id)));
    select.value = new URLSearchParams(location.search).get('DistrictIdFilter') ?? '';
    reload();
});
