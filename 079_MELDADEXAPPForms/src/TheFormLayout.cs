using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Xml.Serialization;

namespace MELDADEX.APP.Forms
{
    /// <summary>
    /// Layout di una colonna.
    /// </summary>
    public class rrGridColumn
    {
        /// <summary>
        /// Nome della colonna.
        /// </summary>
        public string Name;
        /// <summary>
        /// Posizione (>= 0).
        /// </summary>
        public int P;
        /// <summary>
        /// Larghezza in pixel.
        /// </summary>
        public int W;
        /// <summary>
        /// Visibilità ( 1 o 0).
        /// </summary>
        public int V;
        /// <summary>
        /// Proporzionalità (1 o 0).
        /// </summary>
        public int A;
        /// <summary>
        /// Fissa in testata ((1 o 0).
        /// </summary>
        public int F;

        /// <summary>
        /// Costruttore.
        /// </summary>
        public rrGridColumn()
        {
        }

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="name">Nome colonna.</param>
        public rrGridColumn(string name)
        {
            Name = name;
        }
        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="name">Nome colonna.</param>
        /// <param name="position">Posizione (>= 0).</param>
        /// <param name="width">Larghezza in pixel.</param>
        /// <param name="visible">Visibilità.</param>
        /// <param name="autoFit">Proporzionalità.</param>
        /// <param name="isfixed">Fissa in testata.</param>
        public rrGridColumn(string name, int position, int width, bool visible, bool autoFit, bool isfixed = false)
            : this(name)
        {
            P = position;
            W = width;
            // Flags are stored as 1 or 0; rrGridColumnExt reads them back by testing for exactly
            // 1, so any other stored value counts as false.
            V = visible ? 1 : 0;
            A = autoFit ? 1 : 0;
            F = isfixed ? 1 : 0;
        }
    }

    /// <summary>
    /// Layout delle colonne di una banda.
    /// </summary>
    public class rrGridBand
    {
        /// <summary>
        /// Exposed directly through Columns, so callers and the XML serializer add to this same
        /// list.
        /// </summary>
        private List<rrGridColumn> _ls = new List<rrGridColumn>();

        /// <summary>
        /// Aggiunge una colonna.
        /// </summary>
        /// <param name="col">Colonna da aggiungere.</param>
        /// <returns>Colonna aggiunta.</returns>
        public rrGridColumn AddColumn(rrGridColumn col)
        {
            // aggiunge la colonna
            _ls.Add(col);
            return col;
        }

        /// <summary>
        /// Aggiunge una colonna.
        /// </summary>
        /// <param name="name">Nome colonna.</param>
        /// <param name="width">Larghezza in pixel.</param>
        /// <param name="visible">Visibilità.</param>
        /// <param name="autoFit">Proporzionalità.</param>
        /// <param name="isfixed">Fissa in testata.</param>
        /// <returns>Colonna aggiunta.</returns>
        public rrGridColumn AddColumn(string name, int width, bool visible, bool autoFit = false, bool isfixed = false)
        {
            // The new column's position is its index at insertion: the first column added gets 0,
            // the third gets 2.
            rrGridColumn col = new rrGridColumn(name, _ls.Count, width, visible, autoFit, isfixed);
            return AddColumn(col);
        }

        /// <summary>
        /// Colonne.
        /// </summary>
        [XmlArray("Columns"), XmlArrayItem("Column", typeof(rrGridColumn))]
        public List<rrGridColumn> Columns
        {
            // Getter only: XmlSerializer fills the returned list in place when reading a layout.
            get
            {
                // colonne
                return _ls;
            }
        }
    }

    /// <summary>
    /// Layout delle bande di una griglia.
    /// </summary>
    [XmlRoot("Layout")]
    public class rrListLayout
    {
        /// <summary>
        /// Exposed directly through Bands, so deserialization and AddBand fill the same list.
        /// </summary>
        private List<rrGridBand> _ls = new List<rrGridBand>();

        /// <summary>
        /// Aggiunge la banda.
        /// </summary>
        /// <returns>Banda.</returns>
        public rrGridBand AddBand()
        {
            // Bands are appended in order, so a band's index here is the grid band index
            // rrListLayoutExt matches it against.
            rrGridBand band = new rrGridBand();
            _ls.Add(band);
            return band;
        }

        /// <summary>
        /// Bande.
        /// </summary>
        [XmlArray("Bands"), XmlArrayItem("Band", typeof(rrGridBand))]
        public List<rrGridBand> Bands
        {
            get
            {
                return _ls;
            }
        }
    }

    /// <summary>
    /// Impostazioni di una griglia.
    /// </summary>
    [XmlRoot("Settings")]
    public class rrListSettings
    {
        /// <summary>
        /// Proporzionalità.
        /// </summary>
        public rrGridAutoFit AutoFit;
        /// <summary>
        /// Presenza casella di ricerca.
        /// </summary>
        public bool SearchBox;
        /// <summary>
        /// Presenza menù di filtraggio.
        /// </summary>
        public bool Filtering;
        /// <summary>
        /// Presenza menù di raggruppamento.
        /// </summary>
        public bool GroupBy;
        /// <summary>
        /// Presenza menù di riepilogo.
        /// </summary>
        public bool Summaries;
        /// <summary>
        /// Possibilità di fissare le righe di intestazione.
        /// </summary>
        public bool FixHeaders;
        /// <summary>
        /// Possibilità di fissare le righe della griglia.
        /// </summary>
        public bool FixRows;
        /// <summary>
        /// Possibilità di filtrare la griglia secondaria.
        /// </summary>
        public rrGridBoolean ChildFiltering;
        /// <summary>
        /// Possibilità di raggruppare le righe della griglia secondaria.
        /// </summary>
        public rrGridBoolean ChildGroupBy;
        /// <summary>
        /// Possibilità di calcolare totali nella griglia secondaria.
        /// </summary>
        public rrGridBoolean ChildSummaries;
        /// <summary>
        /// Possibilità di fissare le righe di intestazione della griglia secondaria.
        /// </summary>
        public rrGridBoolean ChildFixHeaders;
        /// <summary>
        /// Possibilità di fissare le righe della griglia secondaria.
        /// </summary>
        public rrGridBoolean ChildFixRows;

        /// <summary>
        /// Costruttore.
        /// </summary>
        public rrListSettings()
        {
        }

        /// <summary>
        /// Copia costruttore.
        /// </summary>
        /// <param name="copy">Oggetto da copiare.</param>
        public rrListSettings(rrListSettings copy)
        {
            // Field-by-field copy; a setting added to the class must also be copied here, or
            // DefaultSettings will lose it.
            AutoFit = copy.AutoFit;
            SearchBox = copy.SearchBox;
            Filtering = copy.Filtering;
            GroupBy = copy.GroupBy;
            Summaries = copy.Summaries;
            FixHeaders = copy.FixHeaders;
            FixRows = copy.FixRows;
            ChildFiltering = copy.ChildFiltering;
            ChildGroupBy = copy.ChildGroupBy;
            ChildSummaries = copy.ChildSummaries;
            ChildFixHeaders = copy.ChildFixHeaders;
            ChildFixRows = copy.ChildFixRows;
        }
    }

    /// <summary>
    /// Numero massimo di righe portate in griglia.
    /// </summary>
    public class rrListRecLimit
    {
        /// <summary>
        /// Numero di righe (oltre il quale si deve eseguire la stampa o l'esportazione).
        /// </summary>
        int _records;
        /// <summary>
        /// Esecuzione obbligatoria di filtri iniziali (True) o meno (False).
        /// </summary>
        bool _filters;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="records">Numero di righe.</param>
        /// <param name="filters">Esecuzione filtri.</param>
        public rrListRecLimit(int records, bool filters)
        {
            _records = records;
            _filters = filters;
        }

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="text">Numero di righe e indicazione di esecuzione filtri iniziali.</param>
        public rrListRecLimit(string text)
        {
            // Null or empty text leaves 0 records and no forced filters.
            if (String.IsNullOrEmpty(text))
            {
                return;
            }
            // Expected format is "records:filters", the same one ToString writes; "500:1" gives
            // 500 records with forced filters.
            string[] ss = text.Split(':');
            // Text without a colon keeps the defaults.
            if (ss == null || ss.Length < 2)
            {
                return;
            }
            // A non-numeric count sets records to 0, because TryParse writes 0 on failure; the
            // filter flag is still read.
            Int32.TryParse(ss[0], out _records);
            // Only the exact text "1" turns filters on; any parts after the second are ignored.
            _filters = ss[1] == "1";
        }

        /// <summary>
        /// Representazione testuale dell'oggetto.
        /// </summary>
        /// <returns>Testo.</returns>
        public override string ToString()
        {
            // Round-trips with the string constructor: 500 records with filters gives "500:1".
            return string.Format("{0}:{1}", _records, _filters ? 1 : 0);
        }

        /// <summary>
        /// Numero di righe oltre il quale la griglia non deve essere riempita.
        /// </summary>
        public int Records
        {
            get
            {
                return _records;
            }
        }

        /// <summary>
        /// Presenza di filtri iniziali obbligatori.
        /// </summary>
        public bool Filters
        {
            get
            {
                return _filters;
            }
        }
    }

    /// <summary>
    /// Dati per la stampa.
    /// </summary>
    public class rrListPrinting
    {
        /// <summary>
        /// Numero massimo di pagine.
        /// </summary>
        public int Pages;
        /// <summary>
        /// Possibilità di utilizzare orientamento portrait.
        /// </summary>
        public bool Portrait;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="pages">Numero massimo di pagine.</param>
        /// <param name="portrait">Possibilità orientamento portrait.</param>
        public rrListPrinting(int pages, bool portrait)
        {
            Pages = pages;
            Portrait = portrait;
        }

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="text">Numero di righe e indicazione di esecuzione filtri iniziali.</param>
        public rrListPrinting(string text)
        {
            // Null or empty text leaves 0 pages and landscape.
            if (String.IsNullOrEmpty(text))
            {
                return;
            }
            // Expected format is "pages:portrait", as written by ToString; "2:1" gives 2 pages in
            // portrait.
            string[] ss = text.Split(':');
            if (ss == null || ss.Length < 2)
            {
                return;
            }
            // A non-numeric page count becomes 0; only "1" sets portrait.
            Int32.TryParse(ss[0], out Pages);
            Portrait = ss[1] == "1";
        }

        /// <summary>
        /// Representazione testuale dell'oggetto.
        /// </summary>
        /// <returns>Testo.</returns>
        public override string ToString()
        {
            return string.Format("{0}:{1}", Pages, Portrait ? 1 : 0);
        }

    }

    /// <summary>
    /// Dati salvabili su fil per personalizzazione griglia.
    /// </summary>
    public class rrListData
    {
        /// <summary>
        /// Limite numero di righe di griglia.
        /// </summary>
        public rrListRecLimit RecLimit;
        /// <summary>
        /// Impostazioni di griglia.
        /// </summary>
        public rrListSettings Settings;
        /// <summary>
        /// Layout di griglia.
        /// </summary>
        public rrListLayout[] Layouts;

    }

    /// <summary>
    /// Layout di una colonna.
    /// </summary>
    public class rrGridColumnExt : IComparable
    {
        /// <summary>
        /// Holds the rrGridColumn by reference, not a copy, so every setter below writes straight
        /// into the stored layout column.
        /// </summary>
        private rrGridColumn _col;
        private string _caption;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="column">Colonna rrGridColumn.</param>
        public rrGridColumnExt(rrGridColumn column)
        {
            if (column == null)
            {
                throw new ArgumentException("column");
            }
            _col = column;
        }

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="name">Nome della colonna.</param>
        /// <param name="caption">Titolo della colonna.</param>
        public rrGridColumnExt(string name, string caption)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("column");
            }
            // Built from a grid column; the caption lives only in this wrapper and is not part of
            // the serialized rrGridColumn.
            _col = new rrGridColumn(name);
            _caption = caption;
        }

        /// <summary>
        /// Colonna rrGridColumn.
        /// </summary>
        public rrGridColumn Column
        {
            get
            {
                return _col;
            }
        }

        /// <summary>
        /// Nome della colonna.
        /// </summary>
        public string Name
        {
            get
            {
                return _col.Name;
            }
        }

        /// <summary>
        /// Testo della colonna.
        /// </summary>
        public string Caption
        {
            get
            {
                return _caption;
            }
        }

        /// <summary>
        /// Visibilità della colonna.
        /// </summary>
        public bool Visible
        {
            get
            {
                // Any stored value other than 1 reads as false.
                return _col.V == 1;
            }
            set
            {
                _col.V = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Colonna proporzionale.
        /// </summary>
        public bool AutoFit
        {
            get
            {
                return _col.A == 1;
            }
            set
            {
                _col.A = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Colonna fissa completamente a sinistra.
        /// </summary>
        public bool Fixed
        {
            get
            {
                return _col.F == 1;
            }
            set
            {
                _col.F = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Posizione della colonna.
        /// </summary>
        public int Position
        {
            get
            {
                return _col.P;
            }
            set
            {
                _col.P = value;
            }
        }

        /// <summary>
        /// Larghezza della colonna.
        /// </summary>
        public int Width
        {
            get
            {
                return _col.W;
            }
            set
            {
                _col.W = value;
            }
        }

        /// <summary>
        /// Confronto tra colonne per ordinamento.
        /// </summary>
        /// <param name="obj">Oggetto da confrontare.</param>
        /// <returns>Risultato del confronto per ordinamento.</returns>
        public int CompareTo(object obj)
        {
            // Anything that is not an rrGridColumnExt, null included, compares as smaller, so it
            // sorts first.
            rrGridColumnExt rrobj = obj as rrGridColumnExt;
            if (rrobj == null)
            {
                return 1;
            }
            // Orders by saved position only; List.Sort is not stable, so columns with equal
            // positions may come out in any order.
            return this.Position.CompareTo(rrobj.Position);
        }
    }

    /// <summary>
    /// Stato di una colonna della griglia.
    /// </summary>
    public class rrGridColumnTag
    {
        object _tag;

        /// <summary>
        /// Initialized turns true only when Copy runs; until then the visibility and size fields
        /// hold their defaults.
        /// </summary>
        bool _inited;
        bool _enabled;
        /// <summary>
        /// Active hides the column whatever its saved visibility; Enabled only decides whether an
        /// inactive column is still listed by rrListLayoutExt.
        /// </summary>
        bool _active;

        bool _visible;
        bool _autoFit;
        bool _fixed;
        int _width;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="active">Attiva.</param>
        /// <param name="enabled">Abilitata (visibile).</param>
        public rrGridColumnTag(bool active, bool enabled)
        {
            _active = active;
            _enabled = enabled;
        }

        /// <summary>
        /// Inizializzata.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return _inited;
            }
        }

        /// <summary>
        /// Attiva.
        /// </summary>
        public bool Active
        {
            get
            {
                return _active;
            }
        }

        /// <summary>
        /// Abilitata.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
        }

        /// <summary>
        /// Campo tag (di utilizzo libero).
        /// </summary>
        public object Tag
        {
            set
            {
                _tag = value;
            }
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Visibile.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _visible;
            }
        }

        /// <summary>
        /// Pdroporzionale.
        /// </summary>
        public bool AutoFit
        {
            get
            {
                return _autoFit;
            }
        }

        /// <summary>
        /// Fissa a sinistra.
        /// </summary>
        public bool Fixed
        {
            get
            {
                return _fixed;
            }
        }

        /// <summary>
        /// Larghezza.
        /// </summary>
        public int Width
        {
            get
            {
                return _width;
            }
        }


        /// <summary>
        /// Copia lo stato della colonna.
        /// </summary>
        /// <param name="col">rrGridColumnExt.</param>
        public void Copy(rrGridColumnExt col)
        {
            // Marks the tag as initialized so rrListLayoutExt then reads visibility from here
            // instead of the grid's Hidden state. Position is not kept.
            _inited = true;
            _visible = col.Visible;
            _autoFit = col.AutoFit;
            _fixed = col.Fixed;
            _width = col.Width;
        }

        /// <summary>
        /// Attiva / disattiva colonna.
        /// </summary>
        /// <param name="band">UltraGridBand con la colonna singola.</param>
        /// <param name="col">Nome della colonna.</param>
        /// <param name="value">Stato.</param>
        public static void Activate(UltraGridBand band, string col, bool value)
        {
            if (band == null)
            {
                throw new ArgumentNullException("band");
            }
            // A missing column, or one without an rrGridColumnTag, is ignored without error.
            if (!band.Columns.Exists(col))
            {
                return;
            }
            UltraGridColumn column = band.Columns[col];
            rrGridColumnTag ext = column.Tag as rrGridColumnTag;
            if (ext == null)
            {
                return;
            }
            // The column shows only when it is both visible by layout and active; deactivating
            // hides it without losing the saved visibility.
            ext._active = value;
            column.Hidden = !ext._visible || !ext._active;
        }
    }

    /// <summary>
    /// Layout di una griglia.
    /// </summary>
    public class rrListLayoutExt
    {
        /// <summary>
        /// Bande.
        /// </summary>
        private List<rrGridColumnExt>[] _bands;

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="l">Layout di griglia.</param>
        public rrListLayoutExt(rrListLayout l)
        {
            if (l == null)
            {
                throw new ArgumentNullException("layout");
            }
            // One column list per saved band, each ordered by saved position.
            _bands = new List<rrGridColumnExt>[l.Bands.Count];
            for (int i = 0; i < l.Bands.Count; i++)
            {
                _bands[i] = new List<rrGridColumnExt>();
                foreach (rrGridColumn col in l.Bands[i].Columns)
                {
                    _bands[i].Add(new rrGridColumnExt(col));
                }
                _bands[i].Sort();
            }
        }

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="g">UltraGridLayout con layout.</param>
        /// <param name="save">Override visibilità tag.</param>
        public rrListLayoutExt(UltraGridLayout g, bool save)
        {
            if (g == null)
            {
                throw new ArgumentNullException("grid");
            }

            rrGridColumnTag tag;
            UltraGridBand band;
            UltraGridColumn col;
            rrGridColumnExt ext;

            // Reads the current grid state, one list per grid band.
            _bands = new List<rrGridColumnExt>[g.Bands.Count];
            for (int i = 0; i < g.Bands.Count; i++)
            {
                _bands[i] = new List<rrGridColumnExt>();

                band = g.Bands[i];
                for (int j = 0; j < band.Columns.Count; j++)
                {
                    col = band.Columns[j];
                    // Columns excluded from the column chooser are never saved or restored.
                    if (col.ExcludeFromColumnChooser == ExcludeFromColumnChooser.True)
                    {
                        continue;
                    }

                    ext = new rrGridColumnExt(col.Key, col.Header.Caption);
                    // Position comes from the header's visible position, so the saved order is the
                    // on-screen order.
                    ext.Position = col.Header.VisiblePosition;
                    ext.Width = col.Width;
                    ext.AutoFit = col.ProportionalResize;
                    ext.Fixed = col.Header.Fixed;

                    tag = col.Tag as rrGridColumnTag;
                    // An initialized tag holds the visibility last applied from a layout; it wins
                    // over Hidden, which deactivation may have forced to true.
                    if (tag != null && tag.Initialized)
                    {
                        ext.Visible = tag.Visible;
                    }
                    else
                    {
                        ext.Visible = !col.Hidden;
                    }

                    // With save false, a column whose tag is neither enabled nor active is left
                    // out; with save true every column is kept, so a saved layout drops none.
                    if (save || tag == null || tag.Enabled || tag.Active)
                    {
                        _bands[i].Add(ext);
                    }
                }
                _bands[i].Sort();
            }
        }

        /// <summary>
        /// Applica layout.
        /// </summary>
        /// <param name="g">Layout risultante.</param>
        /// <param name="init">Inizializzazione.</param>
        public void Apply(UltraGridLayout g, bool init)
        {
            if (g == null)
            {
                throw new ArgumentNullException("grid");
            }

            rrGridColumnTag tag;
            UltraGridBand band;
            UltraGridColumn col;
            int pn;
            List<UltraGridColumn> cfix = new List<UltraGridColumn>();
            List<UltraGridColumn> cvis = new List<UltraGridColumn>();

            // Bands are matched by index; extra saved bands or extra grid bands are skipped.
            for (int i = 0; i < _bands.Length && i < g.Bands.Count; i++)
            {
                cfix.Clear();
                band = g.Bands[i];
                pn = 0;
                // Unfixes every header first, so afterwards only columns marked fixed in this
                // layout are fixed.
                band.UnfixAllHeaders();
                foreach (rrGridColumnExt ext in _bands[i])
                {
                    // verifica esistenza colonna
                    if (!band.Columns.Exists(ext.Name))
                    {
                        // Saved columns no longer in the grid are skipped and take no position
                        // number.
                        continue;
                    }

                    // get colonna
                    col = band.Columns[ext.Name];
                    // Chooser-excluded columns are left untouched even when a layout names them.
                    if (col.ExcludeFromColumnChooser == ExcludeFromColumnChooser.True)
                    {
                        continue;
                    }

                    // stato tag (Active)
                    tag = col.Tag as rrGridColumnTag;
                    if (tag != null)
                    {
                        // Stores the layout's state in the tag before any deactivation is applied
                        // below.
                        tag.Copy(ext);
                    }
                    // Order and width are applied only on init; later calls leave the current
                    // order and widths as they are.
                    if (init)
                    {
                        // pn counts only columns present in the grid, so positions come out
                        // compact: saved 0, 2, 5 over three present columns become 0, 1, 2.
                        col.Header.VisiblePosition = pn;
                        col.Width = ext.Width;
                    }

                    // posizione
                    pn++;

                    // An inactive column stays hidden whatever the layout says and is not added to
                    // the visible list.
                    if (tag != null && !tag.Active)
                    {
                        col.Hidden = true;
                    }
                    else
                    {
                        // visibilità
                        col.Hidden = !ext.Visible;
                        if (ext.Visible)
                        {
                            cvis.Add(col);
                        }
                    }
                    // proporzionale
                    col.ProportionalResize = ext.AutoFit;

                    // fixed (solo colonne concesse!)
                    if (ext.Fixed)
                    {
                        // Headers are fixed only after the loop, once every column of the band has
                        // its position.
                        cfix.Add(col);
                    }
                }

                // applica le fix|
                foreach (UltraGridColumn col1 in cfix)
                {
                    col1.Header.Fixed = true;
                }
                // Visible columns are unhidden once more at the end, after every Hidden assignment
                // of the pass.
                foreach (UltraGridColumn col2 in cvis)
                {
                    col2.Hidden = false;
                }
            }
        }
        
        /// <summary>
        /// Layout di griglia.
        /// </summary>
        /// <returns></returns>
        public rrListLayout GetData()
        {
            // Returns the same rrGridColumn objects held by the wrappers, not copies, so later
            // changes through rrGridColumnExt show up in the returned layout.
            rrListLayout l = new rrListLayout();
            rrGridBand band;
            for (int i = 0; i < _bands.Length; i++)
            {
                band = l.AddBand();
                foreach (rrGridColumnExt ext in _bands[i])
                {
                    // Uses the overload that keeps the column's own position instead of
                    // renumbering it.
                    band.AddColumn(ext.Column);
                }
            }
            return l;
        }

        /// <summary>
        /// Numero di bande.
        /// </summary>
        public int Bands
        {
            get
            {
                return _bands.Length;
            }
        }

        /// <summary>
        /// Banda della griglia.
        /// </summary>
        /// <param name="band">Banda (indice).</param>
        /// <returns>Ordine delle colonne della banda.</returns>
        public List<rrGridColumnExt> this[int band]
        {
            get
            {
                if (band < 0 || band >= _bands.Length)
                {
                    throw new ArgumentOutOfRangeException("band");
                }
                return _bands[band];
            }
        }
    }

    /// <summary>
    /// Dati di personalizzazione griglia.
    /// </summary>
    public class rrListDataExt
    {
        private rrListSettingsType _settingsType;
        private rrListSettingsFeature _settingsFeature;
        private rrListRecLimitType _recLimitType;

        // dati da file
        private string _formName;
        /// <summary>
        /// A stored limit of 0 means none of its own; MaxRecords then falls back to the form-wide
        /// value unless the type is None.
        /// </summary>
        private int _maxrecords;
        private bool _mustfilter;
        private rrListSettings _settings;
        /// <summary>
        /// Built on demand from the form-wide settings; Reload uses it as the base when it already
        /// exists.
        /// </summary>
        private rrListSettings _setting0;
        private int _settingsLevel;
        private rrListLayout[] _layouts;

        // dati operativi
        private bool _layoutsOK;
        /// <summary>
        /// Index into _layouts; as a byte it can address at most 256 layouts.
        /// </summary>
        private byte _layoutidx;
        private rrListPrinting _printing;

        /// <summary>
        /// Gestore impostazioni di layout.
        /// </summary>
        private FormSettings _fls;
        
        /// <summary>
        /// Costruttore.
        /// </summary>
        public rrListDataExt(IModuleContext ctx) : this(ctx.FormData)
        {
        }

        /// <summary>
        /// Costruttore sul gestore impostazioni (le liste Central passano il proprio).
        /// </summary>
        public rrListDataExt(FormSettings fls)
        {
            _fls = fls;
            // Layouts start enabled and settings start as standard with all features, so Enabled
            // is true for a new instance.
            _layoutsOK = true;
            _settingsType = rrListSettingsType.Standard;
            _settingsFeature = rrListSettingsFeature.All;

            // stampa 1 pagina e formato portrait default
            _printing = new rrListPrinting(1, false);
        }

        /// <summary>
        /// Verifica se attiva.
        /// </summary>
        public bool Enabled
        {
            get
            {
                // True when any of the three parts is managed; Load reads nothing otherwise.
                return this.LayoutsEnabled || this.SettingsEnabled || this.RecLimitEnabled;
            }
        }

        /// <summary>
        /// Indica se i layouts sono abilitati.
        /// </summary>
        public bool LayoutsEnabled
        {
            get
            {
                return _layoutsOK;
            }
            set
            {
                _layoutsOK = value;
            }
        }

        /// <summary>
        /// Indice del layout corrente.
        /// </summary>
        public byte LayoutIndex
        {
            get
            {
                return _layoutidx;
            }
            set
            {
                _layoutidx = value;
            }
        }

        /// <summary>
        /// Indica se i settings sono abilitati.
        /// </summary>
        public bool SettingsEnabled
        {
            get
            {
                return _settingsType != rrListSettingsType.None;
            }
        }

        /// <summary>
        /// Tipo di gestione delle impostazioni.
        /// </summary>
        public rrListSettingsType SettingsType
        {
            get
            {
                return _settingsType;
            }
            set
            {
                _settingsType = value;
            }
        }

        /// <summary>
        /// Versione dell'interfaccia.
        /// </summary>
        public rrListSettingsFeature SettingsFeature
        {
            get
            {
                return _settingsFeature;
            }
            set
            {
                _settingsFeature = value;
            }
        }

        /// <summary>
        /// Verifica se cotanto feature impostate.
        /// </summary>
        /// <param name="future">valore da verificare.</param>
        /// <returns>Valore di verifica.</returns>
        public bool IsSettingsFeatureOK(rrListSettingsFeature future)
        {
            // Flag test: true when any bit of the argument is set, so a combined value passes if
            // one of its features is enabled.
            return (_settingsFeature & future) != 0;
        }

        /// <summary>
        /// Indica se il numero massimo di risultati è controllato.
        /// </summary>
        public bool RecLimitEnabled
        {
            get
            {
                return _recLimitType != rrListRecLimitType.None;
            }
        }

        /// <summary>
        /// Tipo di gestione del limite massimo di righe da estrarre.
        /// </summary>
        public rrListRecLimitType RecLimitType
        {
            get
            {
                return _recLimitType;
            }
            set
            {
                _recLimitType = value;
                // None clears both limit and forced filters, MaxRec clears only forced filters;
                // other types keep the current values until Reload.
                switch (value)
                {
                    case rrListRecLimitType.None:
                        _maxrecords = 0;
                        _mustfilter = false;
                        break;
                    case rrListRecLimitType.MaxRec:
                        _mustfilter = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Internal accessors read and write the raw value, without the fallback applied by
        /// MaxRecords.
        /// </summary>
        public int iMaxRecords { get => _maxrecords; set => _maxrecords = value; }
        /// <summary>
        /// Massimo numero di risultati.
        /// </summary>
        public int MaxRecords
        {
            get
            {
                // A positive stored limit wins; type None returns the stored value, 0 after the
                // setter; otherwise 0 falls back to MaxListRows. MaxRec with 0 loaded returns
                // MaxListRows.
                if (_recLimitType == rrListRecLimitType.None || _maxrecords > 0)
                {
                    return _maxrecords;
                }
                return _fls.MaxListRows;
            }
        }

        public bool iForceFilters { get => _mustfilter; set => _mustfilter = value; }

        /// <summary>
        /// Indica se devono essere forzati dei filtri.
        /// </summary>
        public bool ForceFilters
        {
            get
            {
                return _mustfilter;
            }
        }

        /// <summary>
        /// Livello dei settings caricati.
        /// </summary>
        public int SettingsLevel
        {
            get
            {
                return _settingsLevel;
            }
        }

        /// <summary>
        /// Impostazioni griglia.
        /// </summary>
        public rrListSettings Settings
        {
            get
            {
                return _settings;
            }
        }

        /// <summary>
        /// Impostazioni di default.
        /// </summary>
        public rrListSettings DefaultSettings
        {
            get
            {
                // Built once as a separate copy, so changes to it do not reach the form-wide
                // settings object.
                if (_setting0 == null)
                {
                    _setting0 = new rrListSettings(_fls.Settings);
                }
                return _setting0;
            }
        }

        /// <summary>
        /// Layout corrente.
        /// </summary>
        public rrListLayout Layout
        {
            get
            {
                if (_layouts == null)
                {
                    return null;
                }
                // An index beyond the loaded layouts gives null rather than throwing.
                if (_layoutidx < 0 || _layoutidx >= _layouts.Length)
                {
                    return null;
                }
                return _layouts[_layoutidx];
            }
        }

        /// <summary>
        /// Proprietà di stampa.
        /// </summary>
        public rrListPrinting Printing
        {
            get
            {
                return _printing;
            }
        }

        /// <summary>
        /// Inizializza con impostazioni di default.
        /// </summary>
        public void LoadDefaultSettings()
        {
            // Shares the DefaultSettings instance, so later changes to Settings also change the
            // defaults.
            _settings = this.DefaultSettings;
        }

        /// <summary>
        /// Esegue il caricamento dei dati.
        /// </summary>
        /// <param name="objectid">Chiave dati.</param>
        public void Load(int objectid)
        {
            Load(objectid.ToString());
        }

        /// <summary>
        /// Loads the data saved under a form key (the Central lists use their kind's name).
        /// </summary>
        public void Load(string objectid)
        {
            // The form name is stored even when nothing is enabled, so it is known to SaveLayout
            // later.
            _formName = objectid;
            if (!this.Enabled)
            {
                return;
            }
            Reload();
        }

        /// <summary>
        /// True before Load, or when loaded for form 0: nothing is saved then.
        /// </summary>
        private bool NoForm
        {
            get { return String.IsNullOrEmpty(_formName) || _formName == "0"; }
        }

        /// <summary>
        /// Filter text and store header that the printed or exported list shows.
        /// </summary>
        public string FilterStr { get; set; }
        public string StoreName { get; set; }
        public string StoreAddress { get; set; }
        public string StoreLogo { get; set; }

        /// <summary>
        /// Inizializza impostazioni per form senza file.
        /// </summary>
        /// <param name="objectid">Nome della form.</param>
        public void LoadDefaultSetting(string objectid)
        {
            _settings = this.DefaultSettings;
        }

        /// <summary>
        /// Salva i layout.
        /// </summary>
        /// <param name="layout"></param>
        public void SaveLayout(rrListLayout layout)
        {
            // Skipped when layouts are disabled or the form name is empty.
            if (!this.LayoutsEnabled || NoForm)
            {
                return;
            }
            // Saved under the current layout index, then reloaded so _layouts reflects what was
            // written.
            _fls.SaveLayout(_formName, _layoutidx, layout);
            Reload();
        }

        /// <summary>
        /// Saves a grid layout as the first layout of a memorized report, under the report's name;
        /// false when layouts are disabled.
        /// </summary>
        public bool SaveMemorizeLayout(string reportName, rrListLayout layout)
        {
            if (!this.LayoutsEnabled || String.IsNullOrEmpty(reportName))
            {
                return false;
            }
            _fls.SaveLayout(reportName, 0, layout);
            return true;
        }

        /// <summary>
        /// Saves the list's settings for the user, then reads them back.
        /// </summary>
        public void SaveSettings()
        {
            if (!this.SettingsEnabled || NoForm || _settings == null)
            {
                return;
            }
            _fls.SaveSettings(_formName, _settings);
            Reload();
        }

        /// <summary>
        /// Saves the list's record limit for the user, then reads it back.
        /// </summary>
        public void SaveRecLimit()
        {
            if (!this.RecLimitEnabled || NoForm)
            {
                return;
            }
            _fls.SaveRecLimit(_formName, new rrListRecLimit(_maxrecords, _mustfilter));
            Reload();
        }

        /// <summary>
        /// Drops the user's saved layout of the current index, so the default applies again.
        /// </summary>
        public void RestoreLayout()
        {
            if (!this.LayoutsEnabled || NoForm)
            {
                return;
            }
            _fls.RestoreLayout(_formName, _layoutidx);
            Reload();
        }

        /// <summary>
        /// Drops the user's saved settings, so the defaults apply again.
        /// </summary>
        public void RestoreSettings()
        {
            if (!this.SettingsEnabled || NoForm)
            {
                return;
            }
            _fls.RestoreSettings(_formName);
            Reload();
        }

        /// <summary>
        /// Ricarica dati da file.
        /// </summary>
        private void Reload()
        {
            // azzera dati da file
            _maxrecords = 0;
            _mustfilter = false;
            _settings = null;
            _settingsLevel = 0;
            _layouts = null;

            // Base settings are the cached defaults if already built, else the form-wide settings;
            // the form's own saved settings replace them below.
            rrListSettings setting = _setting0;
            if (setting == null)
            {
                setting = _fls.Settings;
            }

            // file dati
            rrListData data = _fls.GetListData(_formName);

            // Without saved data every value keeps the reset default set above.
            if (data != null)
            {
                if (this.RecLimitEnabled && data.RecLimit != null)
                {
                    // Forced filters are read only for Full; MaxRec reads just the record count.
                    if (_recLimitType == rrListRecLimitType.Full)
                    {
                        _mustfilter = data.RecLimit.Filters;
                    }
                    if (_recLimitType == rrListRecLimitType.MaxRec || _recLimitType == rrListRecLimitType.Full)
                    {
                        _maxrecords = data.RecLimit.Records;
                    }
                }
                if (this.SettingsEnabled && data.Settings != null)
                {
                    setting = data.Settings;
                    // Level 1 marks settings taken from the form's own data rather than the
                    // defaults.
                    _settingsLevel = 1;
                }
                if (this.LayoutsEnabled)
                {
                    // Layouts are taken as stored and may be null.
                    _layouts = data.Layouts;
                }
            }
            if (this.SettingsEnabled)
            {
                // A fresh object gets only the features allowed by SettingsFeature; the others
                // keep their default values. Child settings are not carried over.
                _settings = new rrListSettings();
                if (this.IsSettingsFeatureOK(rrListSettingsFeature.AutoFit))
                {
                    _settings.AutoFit = setting.AutoFit;
                }
                if (this.IsSettingsFeatureOK(rrListSettingsFeature.SearchBox))
                {
                    _settings.SearchBox = setting.SearchBox;
                }
                if (this.IsSettingsFeatureOK(rrListSettingsFeature.Filtering))
                {
                    _settings.Filtering = setting.Filtering;
                }
                if (this.IsSettingsFeatureOK(rrListSettingsFeature.GroupBy))
                {
                    _settings.GroupBy = setting.GroupBy;
                }
                if (this.IsSettingsFeatureOK(rrListSettingsFeature.Summaries))
                {
                    _settings.Summaries = setting.Summaries;
                }
                if (this.IsSettingsFeatureOK(rrListSettingsFeature.FixHeaders))
                {
                    _settings.FixHeaders = setting.FixHeaders;
                }
                if (this.IsSettingsFeatureOK(rrListSettingsFeature.FixRows))
                {
                    _settings.FixRows = setting.FixRows;
                }
            }
        }
    }
}
