// Lists rows from the table's list API with the filter form's values and opens Create/EditModal in a
// dialog, posting its form and closing on 204.
(function () {
    var filter = document.querySelector('form.list-filter');
    var table = document.querySelector('table.list');
    var fields = Array.from(table.querySelectorAll('th[data-field]'), th => th.dataset.field);

    async function load() {
        var query = new URLSearchParams();
        new FormData(filter).forEach((value, name) => query.append(name.split('.').pop(), value));
        var result = await (await fetch(table.dataset.api + '?' + query)).json();
        var body = table.tBodies[0];
        body.innerHTML = '';
        result.items.forEach(item => {
            var row = body.insertRow();
            fields.forEach(field => row.insertCell().textContent = item[field] ?? '');
            if (table.dataset.edit) {
                var edit = document.createElement('button');
                edit.textContent = 'Edit';
                edit.onclick = () => openModal(table.dataset.edit + '?id=' + item.id);
                row.insertCell().appendChild(edit);
            }
        });
    }

    async function openModal(url) {
        var dialog = document.body.appendChild(document.createElement('dialog'));
        async function show(response) {
            dialog.innerHTML = await response.text();
            dialog.querySelector('form').onsubmit = async event => {
                event.preventDefault();
                var posted = await fetch(url, { method: 'POST', body: new FormData(event.target) });
                if (posted.status === 204) {
                    dialog.remove();
                    load();
                } else {
                    show(posted);
                }
            };
        }
        await show(await fetch(url));
        dialog.showModal();
    }

    filter.onsubmit = event => {
        event.preventDefault();
        load();
    };
    document.querySelectorAll('[data-modal]').forEach(button => button.onclick = () => openModal(button.dataset.modal));
    load();
})();
