galralin.page('Countries', country => [country.id, country.numericCode, country.code, country.name,
    country.iso2Code, country.fipsCode, country.currencyCode, country.phoneCode]);
