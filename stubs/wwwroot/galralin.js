// Stand-in for the Ixtetor.Galralin framework's client script: a modal page in a <dialog>, a table filled from a JSON list.
var galralin = {
    modal(url, saved) {
        fetch(url).then(response => response.text()).then(html => {
            const dialog = document.body.appendChild(document.createElement('dialog'));
            dialog.innerHTML = html;
            dialog.onclose = () => dialog.remove();
            dialog.showModal();
            dialog.querySelector('form').onsubmit = async event => {
                event.preventDefault();
                const response = await fetch(url, { method: 'POST', body: new FormData(event.target) });
                response.ok ? (dialog.close(), saved()) : dialog.querySelector('output').textContent = await response.text();
            };
        });
    },

    // row: a list item to [id, ...cells].
    page(entities, row) {
        const api = '/api/country-data/' + entities.toLowerCase(), pages = '/CountryData/' + entities + '/';
        const filters = AdvancedFilterSection, query = () => new URLSearchParams([['FilterText', FilterText.value],
            ...[...filters.querySelectorAll('[name]')].map(input => [input.name, input.value])]);
        const load = () => fetch(api + '?' + query()).then(response => response.json()).then(list =>
            document.getElementById(entities + 'Table').tBodies[0].replaceChildren(...list.items.map(item => {
                const [id, ...cells] = row(item), tr = document.createElement('tr'), actions = tr.insertCell();
                const edit = actions.appendChild(document.createElement('button'));
                edit.textContent = 'Edit';
                edit.onclick = () => galralin.modal(pages + 'EditModal?id=' + id, load);
                cells.forEach(cell => tr.insertCell().textContent = cell);
                return tr;
            })));
        SearchForm.onsubmit = event => (event.preventDefault(), load());
        filters.onchange = load;
        AdvancedFilterSectionToggler.onclick = () => filters.style.display = filters.style.display ? '' : 'none';
        ExportToExcelButton.onclick = () => location = api + '/as-excel-file?' + query();
        document.querySelector('[id^=New][id$=Button]')?.addEventListener('click', () => galralin.modal(pages + 'CreateModal', load));
        load();
    }
};
