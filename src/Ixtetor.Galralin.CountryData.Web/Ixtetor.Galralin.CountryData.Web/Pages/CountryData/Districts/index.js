galralin.page('Districts', row => [row.district.id, row.district.numericCode, row.district.code, row.district.name, row.subdivision.name]);
