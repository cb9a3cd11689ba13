galralin.page('Subdivisions', row => [null, row.subdivision.numericCode, row.subdivision.code, row.subdivision.name, row.country.name]);
