// The reader page: shows the book's spine items one page at a time and talks to the local server.
(function () {
  'use strict';
  var q = new URLSearchParams(location.search);
  var epub = q.get('epub') || '';
  var e = encodeURIComponent(epub);
  var productId = q.get('productId');
  var fonts = { 1: 'Georgia, serif', 2: 'Helvetica, Arial, sans-serif', 3: 'monospace' };
  var settings = {
    fontId: fonts[q.get('fontid')] ? +q.get('fontid') : 1,
    fontSize: Math.max(80, Math.min(140, +q.get('fontsize') || 100)), // percent, as the app stores it: 100 = normal
    night: q.get('nightmode') === 'true',
    brightness: Math.min(255, +q.get('brightness') || 128) // 0..255, the phone's screen brightness
  };
  var frame = document.getElementById('page');
  var spine = [], wordCounts = null, pending = 0;
  var cur = { spine: 0, page: 0, pages: 1, width: 1, cfi: '' };
  var noop = function () {};

  function $(id) { return document.getElementById(id); }
  function get(path) {
    return fetch(path).then(function (r) { if (!r.ok) throw new Error(path + ': ' + r.status); return r; });
  }
  function getJson(path) { return get(path).then(function (r) { return r.json(); }); }
  function send(method, path, body) {
    return fetch(path, { method: method, body: body === undefined ? undefined : JSON.stringify(body) });
  }
  function notify(what) { get('/notify/' + what).catch(noop); }
  function doc() { return frame.contentDocument; }

  // Loads spine item `index`; `where` is a page number, 'last', a content CFI or '#anchor'.
  function open(index, where) {
    if (index < 0 || index >= spine.length) return;
    cur.spine = index;
    pending = where || 0;
    frame.src = '/epub/' + e + '/' + encodeURI(spine[index].ContentPath);
  }

  frame.addEventListener('load', function () {
    if (!doc() || !doc().documentElement) return;
    var path = decodeURI(frame.contentWindow.location.pathname).replace('/epub/' + epub + '/', '');
    var followed = spine.findIndex(function (s) { return s.ContentPath === path; });
    if (followed >= 0 && followed !== cur.spine) { // a link inside the book
      cur.spine = followed;
      pending = frame.contentWindow.location.hash || 0;
    }
    doc().addEventListener('keydown', onKey);
    doc().addEventListener('click', onTap);
    layout();
    go(pending);
  });

  // Lays the spine item out in columns as wide as the frame: one column is one page.
  function layout() {
    var root = doc().documentElement, w = frame.clientWidth, h = frame.clientHeight;
    var style = doc().getElementById('reader-style');
    if (!style) {
      style = doc().createElementNS('http://www.w3.org/1999/xhtml', 'style');
      style.id = 'reader-style';
      (doc().head || root).appendChild(style);
    }
    style.textContent =
      'html{box-sizing:border-box;height:' + h + 'px;margin:0;padding:16px 0;overflow:hidden;' +
      'column-width:' + w + 'px;column-gap:0;column-fill:auto;font-size:' + settings.fontSize + '%;' +
      (settings.night ? 'background:#111;color:#ccc;}a{color:#8ab4f8;}' : 'background:#fff;color:#222;}') +
      'body{margin:0;padding:0 20px;font-family:' + fonts[settings.fontId] + ';}' +
      'img,svg,video{max-width:100%;max-height:' + (h - 40) + 'px;}';
    cur.width = w;
    cur.pages = Math.max(1, Math.ceil((root.scrollWidth - 1) / w));
  }

  function go(where) {
    var page = where === 'last' ? cur.pages - 1
      : typeof where !== 'string' ? where || 0
      : pageOf(where.charAt(0) === '#' ? doc().getElementById(where.slice(1)) : elementAt(where));
    show(page);
  }

  function show(page) {
    cur.page = Math.max(0, Math.min(page, cur.pages - 1));
    frame.contentWindow.scrollTo(cur.page * cur.width, 0);
    cur.cfi = cfiOf(firstVisible());
    update();
    pageChanged();
  }

  function next() {
    if (cur.page < cur.pages - 1) show(cur.page + 1);
    else open(cur.spine + 1, 0);
  }

  function prev() {
    if (cur.page > 0) show(cur.page - 1);
    else open(cur.spine - 1, 'last');
  }

  function relayout() {
    var cfi = cur.cfi;
    layout();
    go(cfi);
  }

  // The first element that starts on the shown page, else the innermost one the page is inside.
  function firstVisible() {
    var all = doc().body ? doc().body.getElementsByTagName('*') : [], inside = doc().body;
    for (var i = 0; i < all.length; i++) {
      var rects = all[i].getClientRects();
      for (var j = 0; j < rects.length; j++) {
        if (rects[j].width > 0 && rects[j].left >= 0 && rects[j].left < cur.width) {
          if (j === 0) return all[i];
          inside = all[i];
        }
      }
    }
    return inside;
  }

  function pageOf(el) {
    if (!el) return 0;
    var r = el.getClientRects()[0] || el.getBoundingClientRect();
    return Math.floor((r.left + frame.contentWindow.scrollX) / cur.width);
  }

  // A content CFI of element steps only, e.g. /4/2/6 (body, its first child, that one's third).
  function cfiOf(el) {
    var steps = [], root = doc().documentElement;
    for (; el && el !== root; el = el.parentElement) {
      steps.unshift(2 * (Array.prototype.indexOf.call(el.parentElement.children, el) + 1));
    }
    return '/' + steps.join('/');
  }

  function elementAt(cfi) {
    var el = doc().documentElement, steps = cfi.split('/');
    for (var i = 1; i < steps.length; i++) {
      var child = el.children[parseInt(steps[i], 10) / 2 - 1];
      if (!child) break;
      el = child;
    }
    return el;
  }

  // Same measure as the server's ReadingState: words before this page over all words.
  function percent() {
    if (!wordCounts || !wordCounts.length) return null;
    var total = 0, before = 0, here = wordCounts[cur.spine] ? wordCounts[cur.spine].Count : 0;
    wordCounts.forEach(function (w, i) { total += w.Count; if (i < cur.spine) before += w.Count; });
    return total ? Math.floor((before + here * cur.page / cur.pages) * 1000 / total) / 10 : null;
  }

  function update() {
    var p = percent();
    $('where').textContent = (cur.page + 1) + ' / ' + cur.pages + (p === null ? '' : ' \u00b7 ' + p + '%');
    $('prev').disabled = cur.spine === 0 && cur.page === 0;
    $('next').disabled = cur.spine === spine.length - 1 && cur.page === cur.pages - 1;
  }

  // Called by the native viewer with the percent it computed for the page shown.
  window.updatePercentProgress = function (p) {
    $('where').textContent = (cur.page + 1) + ' / ' + cur.pages + ' \u00b7 ' + p + '%';
  };

  function pageChanged() {
    var item = spine[cur.spine];
    send('POST', '/events/pageChanged', {
      spineItemCount: spine.length,
      openPages: [{ spineItemPageIndex: cur.page, spineItemPageCount: cur.pages, idref: item.Id, spineItemIndex: cur.spine }],
      epubName: epub,
      idref: item.Id,
      contentCFI: cur.cfi
    }).catch(noop);
  }

  function openAt(idref, cfiOrHash) {
    var index = spine.findIndex(function (s) { return s.Id === idref; });
    if (index === cur.spine) go(cfiOrHash || 0);
    else open(index, cfiOrHash);
  }

  function link(text, onclick) {
    var a = document.createElement('a');
    a.textContent = text;
    a.onclick = function () { onclick(); closeMenu(); };
    return a;
  }

  // /parse/toc lists every entry, children before their parents, and parents hold their children.
  function renderToc(items) {
    var key = function (t) { return t.Id + '|' + t.ContentPath + '|' + t.Name; }, nested = {};
    items.forEach(function (t) { (t.Items || []).forEach(function (c) { nested[key(c)] = true; }); });
    (function add(list, ul) {
      list.forEach(function (t) {
        var li = document.createElement('li'), path = t.ContentPath || '', hash = path.indexOf('#');
        li.appendChild(link(t.Name || path, function () {
          var file = hash < 0 ? path : path.slice(0, hash);
          var index = spine.findIndex(function (s) { return s.Id === t.Id || s.ContentPath === file; });
          if (index >= 0) openAt(spine[index].Id, hash < 0 ? 0 : path.slice(hash));
        }));
        if (t.Items && t.Items.length) add(t.Items, li.appendChild(document.createElement('ul')));
        ul.appendChild(li);
      });
    })(items.filter(function (t) { return !nested[key(t)]; }), $('toc'));
  }

  function loadBookmarks() {
    if (!productId) return;
    getJson('/bookmarks/' + productId).then(function (list) {
      var ul = $('bookmarks');
      ul.textContent = '';
      list.forEach(function (b) {
        var li = document.createElement('li'), del = document.createElement('button');
        li.appendChild(link((b.PageText || b.idref) + ' (' + b.Progress + '%)', function () { openAt(b.idref, b.contentCFI); }));
        del.textContent = '\u2715';
        del.title = 'Delete';
        del.onclick = function () { send('DELETE', '/bookmarks/' + productId + '/' + b.Id).then(loadBookmarks); };
        li.appendChild(del);
        ul.appendChild(li);
      });
    }).catch(noop);
  }

  function addBookmark() {
    if (!productId) return;
    var text = (firstVisible().textContent || '').replace(/\s+/g, ' ').trim().slice(0, 80);
    send('POST', '/bookmarks/' + productId, {
      PageNumber: cur.page + 1,
      Progress: percent() || 0,
      PageText: text,
      contentCFI: cur.cfi,
      idref: spine[cur.spine].Id
    }).then(loadBookmarks);
  }

  function toggleMenu() {
    var panel = $('panel');
    panel.hidden = !panel.hidden;
    get(panel.hidden ? '/ui/menuClosed' : '/ui/menuOpened').catch(noop);
  }

  function closeMenu() { if (!$('panel').hidden) toggleMenu(); }

  function onKey(ev) {
    if (ev.key === 'ArrowRight' || ev.key === 'PageDown' || ev.key === ' ') { next(); ev.preventDefault(); }
    if (ev.key === 'ArrowLeft' || ev.key === 'PageUp') { prev(); ev.preventDefault(); }
  }

  // Taps on the page: left third back, right third forward, middle opens or closes the menu.
  function onTap(ev) {
    if (ev.target.closest && ev.target.closest('a')) return;
    if (ev.clientX < cur.width / 3) prev();
    else if (ev.clientX > cur.width * 2 / 3) next();
    else toggleMenu();
  }

  function setFontSize(size, event) {
    if (size < 80 || size > 140) return;
    settings.fontSize = size;
    relayout();
    notify(event + '/' + size);
  }

  $('prev').onclick = prev;
  $('next').onclick = next;
  $('menu').onclick = toggleMenu;
  $('close').onclick = function () { get('/closeBook').catch(noop); };
  $('addBookmark').onclick = addBookmark;
  $('smaller').onclick = function () { setFontSize(settings.fontSize - 10, 'fontSizeDecreased'); };
  $('larger').onclick = function () { setFontSize(settings.fontSize + 10, 'fontSizeIncreased'); };
  $('font').value = settings.fontId;
  $('font').onchange = function () { settings.fontId = +this.value; relayout(); notify('fontChanged/' + this.value); };
  $('night').checked = settings.night;
  $('night').onchange = function () {
    settings.night = this.checked;
    document.body.classList.toggle('night', settings.night);
    relayout();
    notify('nightModeChanged/' + settings.night);
  };
  $('brightness').value = settings.brightness;
  $('brightness').onchange = function () { notify('changeBrightness/' + this.value); };
  document.body.classList.toggle('night', settings.night);
  document.addEventListener('keydown', onKey);
  window.addEventListener('resize', function () { if (doc() && doc().body) relayout(); });

  Promise.all([getJson('/parse/spines/' + e), getJson('/parse/toc/' + e).catch(function () { return []; })])
    .then(function (r) {
      spine = r[0];
      renderToc(r[1]);
      var start = spine.findIndex(function (s) { return s.Id === q.get('idref'); });
      open(Math.max(0, start), start >= 0 ? q.get('contentCFI') || 0 : 0);
    })
    .catch(function (err) { $('where').textContent = String(err); });
  get('/parse/title/' + e).then(function (r) { return r.text(); })
    .then(function (t) { $('title').textContent = t; document.title = t; }).catch(noop);
  getJson('/countWords/' + e).then(function (w) { wordCounts = w; update(); }).catch(noop);
  loadBookmarks();
})();
