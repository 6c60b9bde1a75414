// VendorExtraNet page helpers: partial tables and widgets are loaded by fetch into their boxes.
//  <div data-load="/url">          loads /url into the div when the page (or the box around it) loads
//  <form data-target="#list">       on submit, loads the form's action + its fields as query into #list
//  <select data-target="#list" data-url="/url?x=">   on change, loads /url + encoded value into #list
//  [data-details="/url"] (click)    loads /url into the element named by data-into (default #details)
//  vx.post(url, data)               posts form fields (object) and resolves with the JSON answer
var vx = (function () {
    function load(target, url) {
        var el = typeof target === 'string' ? document.querySelector(target) : target;
        if (!el) return Promise.resolve();
        return fetch(url, { credentials: 'same-origin' })
            .then(function (r) { return r.text(); })
            .then(function (html) { el.innerHTML = html; loadAll(el); });
    }
    function loadAll(root) {
        root.querySelectorAll('[data-load]').forEach(function (el) { load(el, el.getAttribute('data-load')); });
        root.querySelectorAll('form[data-target][data-autoload]').forEach(submit);
    }
    function query(form) {
        return new URLSearchParams(Array.from(new FormData(form)).filter(function (p) { return typeof p[1] === 'string'; })).toString();
    }
    function submit(form) {
        var action = form.getAttribute('action');
        return load(form.getAttribute('data-target'), action + (action.indexOf('?') < 0 ? '?' : '&') + query(form));
    }
    function post(url, data) {
        return fetch(url, { method: 'POST', credentials: 'same-origin', body: new URLSearchParams(data) })
            .then(function (r) { return r.json(); });
    }
    document.addEventListener('submit', function (e) {
        if (e.target.matches('form[data-target]')) { e.preventDefault(); submit(e.target); }
    });
    document.addEventListener('change', function (e) {
        var el = e.target;
        if (el.matches('select[data-target][data-url]')) load(el.getAttribute('data-target'), el.getAttribute('data-url') + encodeURIComponent(el.value));
    });
    document.addEventListener('click', function (e) {
        var el = e.target.closest('[data-details]');
        if (el) { e.preventDefault(); load(el.getAttribute('data-into') || '#details', el.getAttribute('data-details')); }
    });
    document.addEventListener('DOMContentLoaded', function () { loadAll(document); });
    return { load: load, post: post, submit: submit };
})();
