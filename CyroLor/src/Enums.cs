using System.Windows.Forms;

namespace CyroLor {
	/// <summary>
	/// Kategorien in der die Kataloge eingeteilt werden können.
	/// </summary>
	public enum CatalogPaths {
		/// <summary>Der Stammverzeichnis.</summary>
		Root = 0, 
		/// <summary>Verzeichnis in dem die Modelldaten hinter liegen . </summary>
		Objects = 1, 
		/// <summary>Verzeichnis in dem die Texturendaten hinter liegen. </summary>
		Textures = 2, 
		///<summary>Verzeichnis in dem die Materialdaten hinter liegen. </summary>
		Materials = 3, 
		///<summary>Verzeichnis in dem die AEC hinter liegen. </summary>
		AEC = 4
	};

	/// <summary>
	/// Conversion factors are stored as integers; mm equals 1000 × m, and inch is 3937, which is
	/// about 100000 / 25.4.
	/// </summary>
	public enum Faktor {
		mm = 100000,  	//conversion milimeter
		inch = 3937, 		//conversion inch
		m =  100, 
		cm =  10000
	}


	public enum ExportType {
		/// <summary>pdf</summary>
		Pdf = 0,
		/// <summary>rtf</summary>
		Rtf = 1,
		/// <summary>xls</summary>
		Xls = 2,
		/// <summary>html</summary>
		Html = 3,
		/// <summary>xml</summary>
		Xml = 4,
		/// <summary>infodesigner to use more display effects</summary>
		Designer = 5
	};

	/// <summary>ZugriffsID für den Status des Vorgangs.</summary>
	public enum LoadingFinishState {
		/// <summary>Szene wurde erfolgreich geschrieben oder geladen.</summary>
		Ok = 0, 
		/// <summary>Szene wurde nicht oder nur unvollständg geschrieben oder geladen.</summary>
		Failure = 1 };

/// <summary>
/// Perspektivansicht
/// </summary>
	public enum Perspective {
		/// <summary>dreidimensional</summary>
		D3,
		/// <summary>durch Neigung und Meßlinien zweidimensional aur drei Dimensionen bezogen</summary>
		D2
	}
	public enum PlaceResult {
		/// <summary>Objekt passt</summary>
		Ok,
		/// <summary>Objekt ist zu hoch für den Uterrgund</summary>
		ToHigh,
		/// <summary>Objekt passt nicht in horizontale Richtung in den Raum </summary>
		OutsideHorizontal,
		/// <summary>Objekt passt nicht in vertikale Richtung in den Raum </summary>
		OutsideVertical,
		/// <summary>No movementchange </summary>
		NoChanges
	};
	
	public enum RoomType {
			/// <summary>RectangularRoom. 4 walls in a rectangular form</summary>
			Rectangle,
			/// <summary>LShaped Left. Wall at left side at normal position in the scene</summary>
			LShapedLeft,
			/// <summary>LShaped Left. Wall at right side at normal position in the scene</summary>
			LShapedRight,
			/// <summary>SShaped walls on both sides </summary>
			UShaped,
			/// <summary>Room with a porch at the front. Different wallthickness</summary>
			Porched,
			/// <summary>Room with free wall geometry. All Walls of a single project together!</summary>
			Free
		};
	
	/// <summary>
	/// Values are explicit and start at 13, with 21 skipped; they may be stored, so they must not
	/// be renumbered.
	/// </summary>
	public enum UndoType {
	    /// <summary>Neues Objekt eingefügt.</summary>
		Insert = 13, 
		/// <summary>Objekt gelöscht.</summary>
		Delete = 14, 
		/// <summary>Objekt gedreht auf gleicher Position.</summary>
		Rotate = 15, 
		/// <summary>Objekt verschoben verändert seine Position.</summary>
		Move = 16, 
		/// <summary>Objektform verändert. Bezieht sich zur Zeit nur auf Räume.</summary>
		Resize = 17, 
		/// <summary>Textur im Objekt geändert.</summary>
		ChangeTexture = 18, 
		/// <summary>Zeile aus Liste gelöscht.</summary>
		DeleteRow = 19, 
		/// <summary>Objektpreis geändert.</summary>
		ChangePrice = 20, 
		/// <summary>Haltepunkt in Kamerabahn gesetzt.</summary>
		InsertMeasure = 22, 
		/// <summary>Haltepunkt in Kamerabahn gelöscht.</summary>
		DeleteMeasure = 23, 
		/// <summary>rabatt wurde geändert.</summary>
		ChangeDiscount = 24, 
		/// <summary>Material des Objekts geändert was zum Beispiel zu einem anderen Preis führen kann</summary>
		ChangeMaterial = 25, 
		/// <summary>Objekt spiegeln</summary>
		Mirror = 26,
	    /// <summary>Gruppieren von Objekten</summary>
        CreateGroup = 27,
		/// <summary>Gruppierung wieder auflösen</summary>
        UnGroup = 28	
	};	
	
	/// <summary>ZugriffsID für den Status des Vorgangs.</summary>
	public enum UnRedoState {
		/// <summary>
		/// States are reported to undo/redo listeners; the values are fixed explicitly.
		/// </summary>
		NewUndoListAddEntry = 0,
		NewRedoListAddEntry = 1, 
		UndoDone = 2, 
		AddUndoEntry = 3,
		ClearUndo = 4,
		ClearRedo = 5,
		ClearAll = 6,
		RedoDone  = 7
	}
	

}
