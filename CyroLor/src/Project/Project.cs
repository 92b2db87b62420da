/*
 * Holds every scene object of one project (fitments, walls, groups, the story with its rooms,
 * floors and ceilings, bitmaps and customer) and moves them between the preview window and a
 * ProjectData file. saveAll fills a new ProjectData section by section (PLAN, FITMENTS, WALLS,
 * ROOF, MEASURES, BITMAPS, CUSTOMER, GROUPS, PROJECT) and then appends a trailer with the object
 * count, catalog path and import flag. loadAll reads the same file back in two guarded phases:
 * plan settings, fitments and groups first, then story, walls, floor, ceiling, measurements,
 * bitmaps, customer and the recent-files list. The private loaders all work on the shared _xmlAll
 * field and on the Manager's current-object state, which each AddObject call moves to the object
 * just created. The constructors that take a Manager are the ones that set pv and _manager, which
 * saving and loading need.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using CyroLor.Geo;
using CyroLor.SceneObjects;

namespace CyroLor.Project
{
	/// <summary>
	/// Die Klasse <see cref="Project">Project</see> ist der Container für einen kompletten Projektbereich. Er verwaltet alle im Projekt erstellten <see cref="SceneObjects.SceneObject">SceneObjects</see>.
	/// </summary>
	public class Project
	{
		String _templateFile = "";
		/// <summary>
		/// Searched by scene node GUID when measurements are saved and by OldId when they are
		/// loaded.
		/// </summary>
		SceneObjectsArray _allObjects = new SceneObjectsArray();
		/// <summary>
		/// Written to and read from the PLAN section; loadAllWalls passes it to RoomPolygon when
		/// walls must have their polygons computed.
		/// </summary>
		double _baseTolerance = 0.25;
		SceneNodeArray _sceneNodes = new SceneNodeArray();
		SceneObjectsArray _groups = new SceneObjectsArray();
		SceneObjectsArray _windows = new SceneObjectsArray();
		internal SceneObjectsArray _fitments = new SceneObjectsArray();
		SceneObjectsArray _walls = new SceneObjectsArray();

		/// <summary>
		/// Preview window taken from the Manager; camera, background and measurement settings are
		/// read from and written to it.
		/// </summary>
		readonly BrivelinPreview pv;//Vorschaufenster
		Color _sceneBackgroundColor = Color.FromArgb(0, 255, 255, 255);
		Color _grundflaechenColor = Color.FromArgb(0, 7, 9, 70);
		/// <summary>
		/// saveAll writes a ROOF section only when this is not null.
		/// </summary>
		readonly Chassis _roof;
		/// <summary>
		/// Its SceneObj visibility is saved in PLAN; loadFitments reads the first fitment record of
		/// a non-import project into it as a SceneFitment.
		/// </summary>
		SceneObject _baseArea;//Aktuelle Grundfläche, siehe SceneBaseArea
		Customers _customer;
		/// <summary>
		/// Read from PLAN and applied through ChangeWallVisibility after loading; saving takes the
		/// alpha from the first wall instead.
		/// </summary>
		double _wallAlpha;
		/// <summary>
		/// Base dimensions start from the configuration, and may be overwritten by the width/height
		/// constructor, the PLAN data or the size of the first loaded fitment.
		/// </summary>
		double _baseX;
		double _baseY;
		bool _isNightMode;
		bool _measureVisible = true;//Vermaßung wird angezeigt
		string _fileName = "";
		SceneStory _story;
		/// <summary>
		/// loadAllMeasures keeps this value and puts it back after selecting the two measured
		/// objects.
		/// </summary>
		SceneObject _currentObject = null;
		Manager _manager;
		/// <summary>
		/// Replaced by a new ProjectData at the start of each save and load; updateMeasurement and
		/// every loader work on whichever instance is current.
		/// </summary>
		ProjectData _xmlAll;
		/// <summary>
		/// Set when the PLAN data is missing or marks an import; it makes loadFitments treat the
		/// first record as an ordinary fitment and makes loadAll call ShowAll.
		/// </summary>
		bool _isImport;

		readonly string _catPath = String.Empty;

		public string FileName {
			set { _fileName = value; }
			get { return _fileName; }
		}

		/// <summary>
		/// Collects the paths of fitment and window files that do not exist; loadAll shows them all
		/// in one message.
		/// </summary>
		ArrayList _missingObjects = new ArrayList();

#pragma warning disable 649
        /// <summary>
        /// Three slots: saveAll writes each slot in order, and loadAllBitmaps fills them by list
        /// position, so the bitmap data must have at most three entries.
        /// </summary>
        SceneBitmap[] _bitmaps = new SceneBitmap[3];
#pragma warning restore 649
		/// <summary>
		/// BeginLoading is raised once with 0 and the total count from _xmlAll; LoadingProgress is
		/// raised with null arguments for each item loaded.
		/// </summary>
		public event LoadingProgressChangedFunc BeginLoading;
        public event EventHandler LoadingProgress;

		internal SceneObjectsArray Windows {
			get { return _windows; }
			set { _windows = value; }
		}

		public SceneObjectsArray Walls {
			get { return _walls; }
			set { _walls = value; }
		}

		public SceneObjectsArray Fitments {
			get { return _fitments; }
			set { _fitments = value; }
		}

		internal SceneNodeArray SceneNodes {
			get { return _sceneNodes; }
		}

		public Customers Customer {
			get { return _customer; }
			set { _customer = value; }
		}

		public SceneObject BaseArea {
			get { return _baseArea; }
			set { _baseArea = value; }
		}

		public double BaseX {
			get { return _baseX; }
			set { _baseX = value; }
		}

		public double BaseY {
			get { return _baseY; }
			set { _baseY = value; }
		}

		internal SceneStory Story {
			get { return _story; }
			set { _story = value; }
		}

		/// <summary>
		/// Gibt eine Liste mit allen Objekten im Projekt zurück
		/// </summary>
		public SceneObjectsArray AllObjects {
			get { return _allObjects; }
		}

		internal SceneObjectsArray Groups {
			get { return _groups; }
		}

		public bool IsNight {
			get { return _isNightMode; }
			set { _isNightMode = value; }
		}

		public double WallAlpha {
			get { return _wallAlpha; }
			set { _wallAlpha = value; }
		}

		public bool MeasureVisible {
			get { return _measureVisible; }
			set { _measureVisible = value; }
		}

		public SceneBitmap[] SceneBMP {
			get { return _bitmaps; }
		}

		public string TemplateFile {
			get { return _templateFile; }
			set { _templateFile = value; }
		}

		/// <summary>
		/// Aktualisiert die Vermaßung im Projekt
		/// </summary>
		internal void updateMeasurement() {
			// Writes one MEASURE section per preview measurement and then closes MEASURES, so it
			// must run while _xmlAll is the save target; saveAll calls it after the ROOF section.
			int count = pv.MeasurementCount;
			for(int i = 0; i < count; i++) {
				try {
					ISceneNode s1 = null, s2 = null;
					SceneObject o1 = null, o2 = null;
                    Vector3 point1 = new Vector3(), point2 = new Vector3();
					// If a measurement cannot be read it is skipped, and the loop goes on with the
					// next index.
					try {
						pv.GetMeasurement(i, ref s1, point1, ref s2, point2);
					} catch {
						continue;
					}

					// Each node is resolved to a project object by its own GUID, then its
					// parent's, then its root's; if either node is null, the measurement is still
					// written, with -1 as its object id.
					if((s1 != null) && (s2 != null)) {

						//UE-GUID sollte immer einen Wert haben, auch wenn es sich um einen technischen Raum handelt wie Klammer
						o1 = _allObjects.GetObjectBySceneNodeGuid(s1.GUID);
						if(o1 == null) {
							o1 = _allObjects.GetObjectBySceneNodeGuid(s1.Parent.GUID);
						}
						if(o1 == null) {
							o1 = _allObjects.GetObjectBySceneNodeGuid(s1.Root.GUID);
						}
						if(o1 == null) {
							// This skips only this measurement; the later measurements are still
							// written.
							continue;
						}

						o2 = _allObjects.GetObjectBySceneNodeGuid(s2.GUID);
						if(o2 == null) {
							o2 = _allObjects.GetObjectBySceneNodeGuid(s2.Parent.GUID);
						}
						if(o2 == null) {
							o2 = _allObjects.GetObjectBySceneNodeGuid(s2.Root.GUID);
						}
						if(o2 == null) {
							continue;
						}
					}

					// The eight values are read back by loadAllMeasures(List<String>) at split
					// positions 0 to 7 in this order: first point, second point, first object id,
					// second object id.
					_xmlAll.AddData(point1.x, true);
					_xmlAll.AddData(point1.y, true);
					_xmlAll.AddData(point1.z, true);
					_xmlAll.AddData(point2.x, true);
					_xmlAll.AddData(point2.y, true);
					_xmlAll.AddData(point2.z, true);
					_xmlAll.AddData(o1 != null ? o1.ObjId : -1, true);
					_xmlAll.AddData(o2 != null ? o2.ObjId : -1, false);
					_xmlAll.FinishDataSection("MEASURE");

				} catch {
					continue;
				}
			}
			_xmlAll.FinishDataSection("MEASURES");
		}

		/// <summary>
		/// Speichert das Projekt
		/// </summary>
		/// <returns>True, wenn das Projekt erfolgreich gespeichert wurde</returns>
		internal bool saveAll() {
			// Counts written fitments, every wall entry (including deleted ones), the measurements
			// and every group entry; it goes into the trailer.
			int cntObjects = 0;

			//Wenn kein Dateiname vorhanden ist, dann einfach zurückkehren
			if(String.IsNullOrEmpty(_fileName)) {
				return false;
			}
			// Only the last four characters are compared with the extension resource; when they
			// differ, the extension is appended, so a name without it gets it once.
			if(_fileName.Substring(_fileName.Length - 4, 4) != ResourceHelper.GetString("strProjectExtensionWithDot")) {
				_fileName += ResourceHelper.GetString("strProjectExtensionWithDot");
			}

			// The PLAN fields must stay in the same order that loadAll reads them with its pField
			// index.
			_xmlAll = new ProjectData();
			_xmlAll.AddData(pv.Camera.UpX);
			_xmlAll.AddData(pv.Camera.UpY);
			_xmlAll.AddData(pv.Camera.UpZ);
			_xmlAll.AddData(pv.Camera.TargetX);
			_xmlAll.AddData(pv.Camera.TargetY);
			_xmlAll.AddData(pv.Camera.TargetZ);
			_xmlAll.AddData(pv.Camera.PositionX);
			_xmlAll.AddData(pv.Camera.PositionY);
			_xmlAll.AddData(pv.Camera.PositionZ);

			_xmlAll.AddData(_isNightMode);

			_xmlAll.AddData((int)pv.DisplayMode);
			_xmlAll.AddData(_sceneBackgroundColor.ToArgb());
			_xmlAll.AddData(pv.BackpicURL);
			_xmlAll.AddData((int) pv.BackgroundMode);
			_xmlAll.AddData(pv.BackgroundBottomColor.ToArgb());
			_xmlAll.AddData(pv.BackgroundHighColor.ToArgb());
			_xmlAll.AddData(pv.BackgroundLowColor.ToArgb());
			_xmlAll.AddData(pv.BackgroundTopColor.ToArgb());
			_xmlAll.AddData(pv.MeasurementsVisible);
			// _baseArea must be set before saving, since its visibility is part of PLAN.
			_xmlAll.AddData(_baseArea.SceneObj.Visible);
			_xmlAll.AddData(_baseX);
			_xmlAll.AddData(_baseY);
			_xmlAll.AddData(_baseTolerance);

			// -1 is stored when the project has no walls; otherwise the first wall's alpha is
			// used.
			double wAlpha = -1;
			if(_walls.Count > 0) {
				//Wandobjekt
				wAlpha = _walls.GetWall(0).GetAlpha();
			}
			_xmlAll.AddData(wAlpha);
			// loadAll reads no field after the wall alpha, so this trailing 0 is written but not
			// read back.
			_xmlAll.AddData(0);
			_xmlAll.FinishDataSection("PLAN");

			// A fitment is written when it is not deleted, or when its ObjId is 0 even if it is
			// deleted.
			for(int fitmentPos = 0; fitmentPos < _fitments.Count; fitmentPos++) {
				SceneFitment s = (SceneFitment) _fitments[fitmentPos];
				if(s.Deleted == false || s.ObjId == 0) {
					s.WriteData(_xmlAll);
					cntObjects++;
				}
			}
			_xmlAll.FinishDataSection("FITMENTS");

			// The counter goes up for every entry, before the null and deleted checks.
			for(int wallPos = 0; wallPos < _walls.Count; wallPos++) {
				cntObjects++;
				SceneWall w = _walls[wallPos] as SceneWall;
				if((w != null) && w.Deleted == false) {
					w.WriteData(_xmlAll);
				}
			}
			_xmlAll.FinishDataSection("WALLS");

			if(_roof != null) {
				_roof.WriteData(_xmlAll);
				_xmlAll.FinishDataSection("ROOF");
			}

			// Measurements are written after the roof, and their count is added to the total.
			updateMeasurement();
			cntObjects += pv.MeasurementCount; //Neue anzahl objekte nach der Vermaßung berechnen

			for(int bmpPos = 0; bmpPos < _bitmaps.Length; bmpPos++) {
				_bitmaps[bmpPos].WriteData(_xmlAll);
				_xmlAll.FinishDataSection("BITMAP");
			}
			_xmlAll.FinishDataSection("BITMAPS");

			// _customer must be non-null here.
			_customer.WriteProjectData(_xmlAll);
			_xmlAll.FinishDataSection("CUSTOMER");

			// The "Empty" marker is what loadAll checks for with StartsWith before rebuilding
			// groups.
			if(_groups.Count == 0) {
				_xmlAll.AddData("Empty");
			} else {
				for(int groupPos = 0; groupPos < _groups.Count; groupPos++) {
					cntObjects++;
					SceneGroup g = _groups[groupPos] as SceneGroup;
					if(g != null && g.Deleted == false) {
						g.WriteData(_xmlAll);
					}
				}
			}
			_xmlAll.FinishDataSection("GROUPS");

			if(_story != null) {
				_story.WriteData(_xmlAll);
			} else {
				_xmlAll.AddData("Empty");
			}
			_xmlAll.FinishDataSection("PROJECT");

			// Trailer: object count, the catalog path used on load to rewrite fitment URLs, a
			// constant "2" and the import flag.
			_xmlAll.AddData(cntObjects, true);
			_xmlAll.AddData(_manager.Config.CatalogPath, true);
			_xmlAll.AddData("2", true);
			_xmlAll.AddData(_isImport, false);

			// The return value is true once the file has been written; an exception from writing
			// reaches the caller instead.
			_xmlAll.WriteData(_fileName);

			return true;
		}

		/// <summary>
		/// Runs the Manager constructor first, so the given width and height replace the configured
		/// defaults.
		/// </summary>
		internal Project(double width, double height, Manager fm) : this(fm) {
			this._baseX = width;
			this._baseY = height;
		}

		/// <param name="manager">Manager für dieses Projekt</param>
		public Project(Manager manager) {
			pv = manager.Preview;
			_manager = manager;
			_baseX = manager.Config.DefaultBaseX;
			_baseY = manager.Config.DefaultBaseY;
		}

		/// <summary>
		/// Leaves pv and _manager unset, and saveAll and loadAll both need them.
		/// </summary>
		public Project() {
		}

		/// <summary>
		/// Lädt ein <see cref="ProjectData">ProjektDatei</see>
		/// </summary>
		/// <param name="fileName">Dateiname des zu ladenden Projektes</param>
		/// <returns>TRUE, wenn das Laden erfolgreich war</returns>
		internal bool loadAll(string fileName) {
			List<String> tmpObjects;
			bool erg;
			String s;
			// When the file cannot be parsed, loading stops with false before the scene or
			// _fileName is touched.
			_xmlAll = new ProjectData(_catPath);
			if(_xmlAll.LoadData(fileName) == false) {
				return false;
			}

			// Set only after a successful parse, so a later saveAll writes back to this file.
			_fileName = fileName;

			if(BeginLoading != null) {
				BeginLoading.Invoke(this, new LoadingProgressChangedEventArgs(0, _xmlAll.Count));
			}

			// The preview stays hidden while the scene is rebuilt; it is shown again after the
			// bitmaps, or in the debug error path.
			pv.Visible = false;

			try {
				// An import file marks its PLAN data with "BrivelinImport". It has no camera or
				// background settings, so the base area is hidden and the project is flagged as an
				// import.
				if((_xmlAll.PlanData != null) && (_xmlAll.PlanData[0] != "BrivelinImport")) {
					int pField;
					string[] toSave;
					toSave = _xmlAll.PlanData;

					pField = 0;

					// Fields are read in the order saveAll wrote them, each with a fallback value
					// passed as the second argument.
					pv.Camera.UpX = Globals.ConvertSavely(toSave[pField++], 0.0);
					pv.Camera.UpY = Globals.ConvertSavely(toSave[pField++], 0.0);
					pv.Camera.UpZ = Globals.ConvertSavely(toSave[pField++], 0.0);

					pv.Camera.TargetX = Globals.ConvertSavely(toSave[pField++], 0.0);
					pv.Camera.TargetY = Globals.ConvertSavely(toSave[pField++], 0.0);
					pv.Camera.TargetZ = Globals.ConvertSavely(toSave[pField++], 0.0);

					pv.Camera.PositionX = Globals.ConvertSavely(toSave[pField++], 0.0);
					pv.Camera.PositionY = Globals.ConvertSavely(toSave[pField++], 0.0);
					pv.Camera.PositionZ = Globals.ConvertSavely(toSave[pField++], 0.0);

					_isNightMode = Globals.ConvertSavely(toSave[pField++], false);

					pv.DisplayMode = (DisplayMode)Globals.ConvertSavely(toSave[pField++], (int)DisplayMode.ShadedTexturedEdge);
					// The color is kept in the field as well as applied, so the next save writes
					// it again.
					_sceneBackgroundColor = Globals.ConvertSavely(toSave[pField++], Color.FromArgb(0, 255, 255, 255));
					pv.BackgroundColor = _sceneBackgroundColor;
					pv.BackpicURL = Globals.ConvertSavely(toSave[pField++], String.Empty);
					pv.BackgroundMode = (BackgroundMode) Globals.ConvertSavely<int>(toSave[pField++], 0);
					pv.BackgroundBottomColor = Globals.ConvertSavely(toSave[pField++], Color.FromArgb(0, 255, 255, 255));
					pv.BackgroundHighColor = Globals.ConvertSavely(toSave[pField++], Color.FromArgb(0, 255, 255, 255));
					pv.BackgroundLowColor = Globals.ConvertSavely(toSave[pField++], Color.FromArgb(0, 255, 255, 255));
					pv.BackgroundTopColor = Globals.ConvertSavely(toSave[pField++], Color.FromArgb(0, 255, 255, 255));
					pv.MeasurementsVisible = Globals.ConvertSavely(toSave[pField++], true);
					_baseArea.SceneObj.Visible = Globals.ConvertSavely(toSave[pField++], true);
					_baseX = Globals.ConvertSavely(toSave[pField++], 6.0);
					_baseY = Globals.ConvertSavely(toSave[pField++], 6.0);
					_baseTolerance = Globals.ConvertSavely(toSave[pField++], 0.25);
					_wallAlpha = Globals.ConvertSavely(toSave[pField++], 0.0);

				} else {
					// A null PlanData also takes this branch.
					_baseArea.SceneObj.Visible = false;
					_isImport = true;
				}
				// Fitments must exist before groups are rebuilt, because groups look their members
				// up by GUID in _fitments.
				_missingObjects = loadFitments(_xmlAll.FitmentDataArray, _manager);


				// Each group record is split on ';': every part but the last is a 36-character
				// GUID and the last is the name; for "guidA;guidB;Kitchen" two fitments are added
				// and the group is named Kitchen.
				List<String> tmpAll = Globals.Split(_xmlAll.GroupsData, "GROUP");
				if((tmpAll.Count > 0) && !tmpAll[0].StartsWith("Empty")) {
					foreach(string singleData in tmpAll) {
						// The new group becomes the preview's current object, and the lines below
						// rely on _manager.CurGroup being the group that AddObject just created.
						pv.CurrentObject = (ISceneNode) pv.CreateGroup();

						_manager.AddObject(ObjType.Group);
						string[] ids = singleData.Split(';');

						for(int pos = 0; pos < ids.Length - 1; pos++) {
							string str = ids[pos];

							// An unknown GUID or a part of the wrong length stops adding members
							// to this group, but the name is still set.
							SceneFitment f = (str.Length == 36 ? _fitments.GetSceneObjectByGuid(new Guid(str)) as SceneFitment : null);
							if(f == null) {
								break;
							}

							_manager.CurGroup.Add(f);
							pv.CurrentObject.AddChild(f.SceneObj);
						}

						// A record with no ';' gets the group resource string followed by its
						// GroupObjId as its name.
						_manager.CurGroup.Name = ids.Length > 1 ? ids[ids.Length - 1] : ResourceHelper.GetString("strGroup") + _manager.CurGroup.GroupObjId;
					}
				}
			} catch(Exception ex) {
				// Failures in this first phase are shown only in debug mode, and loading goes on
				// with the second phase.
				if(Globals.IsDebug) {
					MessageBox.Show(ex.Message);
				}
			}

			try {
				// Must run before the floor is loaded, since loadFloor uses _story.CurrentRoom.
				loadAllObjects();

				tmpObjects = _xmlAll.WallData;

				if(tmpObjects != null && tmpObjects.Count > 0) {
					loadAllWalls(tmpObjects, _manager);
				}
				s = _xmlAll.FloorData;
				if(!String.IsNullOrEmpty(s)) {
					loadFloor(s);
				}

				if(!String.IsNullOrEmpty(_xmlAll.CeilingData)) {
					loadCeiling(_xmlAll.CeilingData);
				}

				// Applies the loaded wall alpha and sets movement from the base area's visibility.
				_manager.ChangeWallVisibility(_wallAlpha);
				_manager.DisableAllMove(_baseArea.SceneObj.Visible);

				// Measurements come after all objects exist, because their stored ids are mapped
				// through OldId.
				loadAllMeasures(_xmlAll.MeasureData);
				loadAllBitmaps(_xmlAll.BitmapData);

				pv.Visible = true;

				_customer = new Customers();
				_customer.ReadData(_xmlAll.CustomerData);

				if(_missingObjects.Count > 0) {
					string s2 = string.Empty;
					for(int i = 0; i < _missingObjects.Count; i++) {
						s2 += _missingObjects[i] + "\n";
					}
					Globals.ShowMessage(ResourceHelper.GetString("strMissingObjects") + "\n" + s2);
				}
				//Zuletzt geladene Projekte ändern
				if((_manager.Config.LastFiles.Count == 0) || (_manager.Config.LastFiles[0] != fileName)) {
					bool removed = true;
					while(removed) {
						removed = _manager.Config.LastFiles.Remove(fileName);
					}

					_manager.Config.LastFiles.Insert(0, fileName);
				}

				if(_isImport) {
					pv.ShowAll();
				}

				erg = true;
			} catch(Exception ex) {
				if(Globals.IsDebug) {
					MessageBox.Show(ResourceHelper.GetString("msgLoadProjFailed") +
							  "\n" + ex.Message + "\n\n" + ResourceHelper.GetString("msgWrongProjFormat"));
					pv.Visible = true;
					erg = false;
				} else {
					return true;
				}
			}
			return erg;
		}

		internal SceneObjectsArray GetAllObjects {
			get {
				return _allObjects;
			}
		}

		void loadAllObjects() {
			// The story is parsed from StoryData when there is any; its solid is a new preview
			// group, and the story is handed to RoomData.
			_story = _xmlAll.StoryData == string.Empty ? new SceneStory() : new SceneStory(_xmlAll.StoryData);
			_story.StorySolid = pv.CreateGroup();
			_story.StorySolid.Name = "Story";
			_manager.RoomData.Story = _story;

			// A story without rooms gets one empty room, which becomes the current room.
			if(_story.Rooms.Count == 0) {
				_story.Rooms.Add(new SceneRoom());
				_story.CurrentRoom = _story.Rooms[0];
			} else {
				foreach(SceneRoom room in _story.Rooms) {
					// Each room is made current while its floor is recreated, so CreateFloor works
					// on that room.
					_story.CurrentRoom = room;

					if(room.Floor != null) {
						// The old id is kept so saved measurements can still be matched to the new
						// floor, which receives the ObjId of the object AddObject just made
						// current.
						int oldId = room.Floor.OldId;
						var floor = _manager.RoomData.CreateFloor(room.Floor.Name, room.Floor.FloorPoints, new[] { "", "" }, _baseArea);

						// The stored absolute path is tried first, then the catalog's Materials
						// folder joined with the stored relative name; the material is applied
						// only if one of them exists.
						String path = room.Floor.MaterialPaths[0][0];
						if(path != string.Empty) {
							if(!File.Exists(path)) {
								path = Path.Combine(_manager.Config.CatalogPath, @"Materials");
								path = Path.Combine(path, room.Floor.MaterialPaths[0][1]);
							}
							if(File.Exists(path)) {
								floor.ChangeMaterial(path);
							}
						}
						// Textures follow the same fallback, using the catalog's Textures folder.
						path = room.Floor.TexturePaths[0][0];
						if(path != string.Empty) {
							if(!File.Exists(path)) {
								path = Path.Combine(_manager.Config.CatalogPath, @"Textures");
								path = Path.Combine(path, room.Floor.TexturePaths[0][1]);
							}

							if(File.Exists(path)) {
								floor.ChangeTexture(path);
							}
						}
						room.Floor = floor;
						_manager.AddObject(ObjType.Floor);
						room.Floor.ObjId = _manager.CurObject.ObjId;
						room.Floor.OldId = oldId;
					}
				}

				// Ceilings are rebuilt in place, and each is made current before it is registered.
				for(int i = 0; i < _story.Ceilings.Count; i++) {
					_story.Ceilings[i] = _manager.RoomData.CreateCeiling(_story.Ceilings[i].GetPoints(), _story.Ceilings[i].MaterialName, _story.Ceilings[i].TextureName);
					_manager.CurObject = _story.Ceilings[i];
					_manager.AddObject(ObjType.Ceiling);
				}
			}
		}

		void loadAllBitmaps(List<String> bitmapData)
		{
			// Each bitmap is parsed into a new SceneBitmap that is stored in _bitmaps at its
			// position.
			for(int dataPos = 0; dataPos < bitmapData.Count; dataPos++) {
				SceneBitmap bmp = new SceneBitmap();
				bmp.ReadData(bitmapData[dataPos]);
				_bitmaps[dataPos] = bmp;
			}
		}
		/// <summary>
		/// Reads each child node into the existing bitmap at the same index; a failing child is
		/// reported only in debug mode, and the rest are still read.
		/// </summary>
		void loadAllBitmaps(XmlNode dataNode, SceneBitmap[] bmps) {
			for(int i = 0; i < dataNode.ChildNodes.Count; i++) {
				try {
					if(LoadingProgress != null) {
						LoadingProgress.Invoke(this, null);
					}

					XmlNode node = dataNode.ChildNodes[i];
					if(node != null) {
						bmps[i].ReadXml(node);
					}
				} catch {
					if(Globals.IsDebug) {
						MessageBox.Show("Fehler beim Laden der Bitmapeinstellungen");
					}
				}
			}
		}

		/// <summary>
		/// Reads Measure child nodes with X1 to Z2 and ObjId1/ObjId2 elements; any failure ends the
		/// remaining measurements, with a message only in debug mode.
		/// </summary>
		void loadAllMeasures(XmlNode a, Manager fm) {
			try {
				XmlNode allMeasures = a.SelectSingleNode("Measure");
				if(allMeasures == null || allMeasures.ChildNodes.Count == 0) {
					return;
				}
				for(int i = 0; i < allMeasures.ChildNodes.Count; i++) {
					if(LoadingProgress != null) {
						LoadingProgress.Invoke(this, null);
					}

					XmlNode r = allMeasures.ChildNodes.Item(i);

					double p1fromxml = Globals.ConvertSavely(r.SelectSingleNode("X1"), 0.0);
					double p1fromyml = Globals.ConvertSavely(r.SelectSingleNode("Y1"), 0.0);
					double p1fromzml = Globals.ConvertSavely(r.SelectSingleNode("Z1"), 0.0);
					Vector3 p1 = new Vector3(p1fromxml, p1fromyml, p1fromzml);

					double p2fromxml = Globals.ConvertSavely(r.SelectSingleNode("X2"), 0.0);
					double p2fromyml = Globals.ConvertSavely(r.SelectSingleNode("Y2"), 0.0);
					double p2fromzml = Globals.ConvertSavely(r.SelectSingleNode("Z2"), 0.0);
					Vector3 p2 = new Vector3(p2fromxml, p2fromyml, p2fromzml);

					int sceneFirstId = Globals.ConvertSavely(r.SelectSingleNode("ObjId1"), -1);
					int sceneSecondId = Globals.ConvertSavely(r.SelectSingleNode("ObjId2"), -1);

					SceneObject backupCurObj = _currentObject;
					fm.SetCurObj(sceneFirstId);
					SceneObject node1 = _currentObject;
					fm.SetCurObj(sceneSecondId);
					SceneObject node2 = _currentObject;
					_currentObject = backupCurObj;


					pv.AddMeasurement(node1.SceneObj, p1, node2.SceneObj, p2);

				}
				pv.MeasurementLabel = fm.Config.MeasureUnit;
				pv.MeasurementFactor = fm.Config.Factor;

			} catch {
				if(Globals.IsDebug) {
					MessageBox.Show("Vermaßung konnte nicht geladen werden!");
				}
			}

		}

		/// <summary>
		/// Each entry is split on ';' into the eight values written by updateMeasurement; any
		/// exception ends the remaining entries and is logged.
		/// </summary>
		void loadAllMeasures(List<String> v) {
			try {
				for(int i = 0; i < v.Count; i++) {
					if(LoadingProgress != null) {
						LoadingProgress.Invoke(this, null);
					}

					string xmlvalue= v[i];
					string[] data = xmlvalue.Split(';');

					double p1fromxml = Globals.ConvertSavely(data[0], 0.0);
					double p1fromyml = Globals.ConvertSavely(data[1], 0.0);
					double p1fromzml = Globals.ConvertSavely(data[2], 0.0);
					Vector3 p1 = new Vector3(p1fromxml, p1fromyml, p1fromzml);

					double p2fromxml = Globals.ConvertSavely(data[3], 0.0);
					double p2fromyml = Globals.ConvertSavely(data[4], 0.0);
					double p2fromzml = Globals.ConvertSavely(data[5], 0.0);
					Vector3 p2 = new Vector3(p2fromxml, p2fromyml, p2fromzml);

					int objfromid = Globals.ConvertSavely(data[6], -1);
					int objtoid = Globals.ConvertSavely(data[7], -1);

					SceneObject backupCurObj = _currentObject;
					int newfromId = -1;
					int newtoId = -1;
					
					//change from and to based on oldids
					for(int j = 0; j < _allObjects.Count; j++) {
						SceneObject obj= (SceneObject)_allObjects[j];
						if(obj.OldId == objfromid) {
							newfromId = obj.ObjId;
						}

						if(obj.OldId == objtoid) {
							newtoId = obj.ObjId;
						}

						if((newfromId > -1) && (newtoId > -1)) {
							break;//leave the loop
						}
					}
					
					_manager.SetCurObj(newfromId);
					SceneObject node1 = _manager.CurObject;
					_manager.SetCurObj(newtoId);
					SceneObject node2 = _manager.CurObject;
					_currentObject = backupCurObj;

					pv.AddMeasurement(node1.SceneObj, p1, node2.SceneObj, p2);
				}
				// Unit label and factor come from the configuration after all measurements are
				// added.
				pv.MeasurementLabel = _manager.Config.MeasureUnit;
				pv.MeasurementFactor = _manager.Config.Factor;
			} catch(Exception ex) {
				Logging.Log(this, ex);
			}
		}

		void loadFloor(String daten) {
			// The parsed floor is recreated with its first texture path pair; it is assigned to
			// the current room only if that room has no floor yet, but it is registered either
			// way.
			SceneFloor fl = new SceneFloor(daten);

			fl = _manager.RoomData.CreateFloor(fl.Name, fl.FloorPoints, fl.TexturePaths[0], _baseArea);
			if(_story.CurrentRoom.Floor == null) {
				_story.CurrentRoom.Floor = fl;
			}
			_manager.AddObject(ObjType.Floor);
			if(LoadingProgress != null) {
				LoadingProgress.Invoke(this, null);
			}
		}

		void loadCeiling(string daten) {
			// The parsed ceiling is recreated through RoomData, added to the story and registered.
			SceneCeiling fl = new SceneCeiling(daten);

			_story.Ceilings.Add(_manager.RoomData.CreateCeiling(fl.GetPoints(), fl.MaterialName, fl.TextureName));
			_manager.AddObject(ObjType.Ceiling);
			if(LoadingProgress != null) {
				LoadingProgress.Invoke(this, null);
			}
		}

		/// <summary>
		/// Returns the shared _missingObjects list itself, which loadAll assigns back to the same
		/// field.
		/// </summary>
		ArrayList loadFitments(List<String> fitments,Manager manager) {
			for(int i = 0; i<fitments.Count; i++) {
				if(LoadingProgress != null) {
					LoadingProgress.Invoke(this, null);
				}

				SceneFitment f = new SceneFitment();
				f.RootPath = manager.Config.CatalogPath;
				f.ReadData(fitments[i]);

				// In a normal project the first record is the base area: it is read into
				// _baseArea, and its size sets the base dimensions.
				if((i > 0) || _isImport) {
					string tmpUrl;
					// The catalog path stored in the file is swapped for the configured one, e.g.
					// old\chairs\x becomes new\chairs\x; the original URL is used if the rewritten
					// file is absent.
					if(_xmlAll.CatalogPath != string.Empty) {
						tmpUrl = f.Url.Replace(_xmlAll.CatalogPath, manager.Config.CatalogPath);
					} else {
						tmpUrl = f.Url;
					}

					manager.CurDragFile = File.Exists(tmpUrl) ? tmpUrl : f.Url;

					//Check is missing
					if(!File.Exists(manager.CurDragFile)) {
						_missingObjects.Add(f.Url);
						continue;
					}

					f.Url = manager.CurDragFile; //new url
					// AddObject creates the fitment from the file, and the record is read again
					// into that new CurFitment to restore its stored settings; in an import, the
					// first record also sets the base size.
					if(manager.AddObject(ObjType.Fitment, true, manager.CurDragFile)) {
						manager.CurFitment.ReadData(fitments[i]);
						manager.CurFitment.Url = f.Url;
						if(i == 0) {
							_baseX = manager.CurFitment.Size.x;
							_baseY = manager.CurFitment.Size.y;
						}
					} else {
						noObjectValid();
					}
				} else {
					manager.CurFitment = (SceneFitment) _baseArea;
					manager.CurFitment.ReadData(fitments[i]);
					manager.CurFitment.Url = f.Url;
					_baseX = manager.CurFitment.Size.x;
					_baseY = manager.CurFitment.Size.y;
				}
			}
			return _missingObjects;
		}

		private void noObjectValid() {
			if(Globals.IsDebug) {
				Globals.ShowMessage(ResourceHelper.GetString("strNoValidObject"));
			}
		}

		/// <summary>
		/// Lädt die Wände aus dem Projekt
		/// </summary>
		/// <param name="value">Der <see cref="SceneObject">SceneObject</see> als xml</param>
		/// <param name="fm">Manager, der die Objekte durch den <see cref="CreateDragHandler">CreateDragHandler</see> erstellt</param>
		void loadAllWalls(List<String> value, Manager fm)
		{
			// A record that fails to parse is stored as null so the list keeps its positions, and
			// no outline is added for it.
			List<SceneWall> tmpWallList = new List<SceneWall>();
			Poly3List alleWandPunkte = new Poly3List();
			int i;

			for(i = 0; i < value.Count; i++) {
				try {
					tmpWallList.Add(new SceneWall(value[i]));
				} catch {
					tmpWallList.Add(null);
					continue;
				}
				alleWandPunkte.Add(tmpWallList[i].OuterPoly);
			}

			//Wände verodnen
			//nur wenn ein einfaches Projekt (s.o.) ansonsten würden die Virtuellen Punkte falsch kalkuliert
			RoomPolygon wp = null;
			// Wall polygons are computed from all outer outlines only when the first wall has none
			// stored.
			if(tmpWallList[0].WallPoly == null) {
				wp = new RoomPolygon(alleWandPunkte, _baseTolerance);
			}

			try {
				//Alle Wände durchgehen
				for(i = 0; i < tmpWallList.Count; i++) {
					if(tmpWallList[i] != null) {
						SceneWall tmpS = tmpWallList[i];
						tmpS.RootPath = fm.Config.CatalogPath;
						tmpS.Preview = fm.Preview;
						if(wp != null) {
							// Wall i takes polygon i from the computed room polygon.
							tmpS.WallPoly = wp.Walls[i];
						}

						if(LoadingProgress != null) {
							LoadingProgress.Invoke(this, null);
						}

						if(i == 0) {
							// The wall count is given to RoomData once, before the first wall
							// solid is created.
							fm.RoomData.WallsCount = tmpWallList.Count;
						}
						try {
							string[] tmp = new string[] { tmpS.TexturePaths[0][1], tmpS.TexturePaths[1][1] };

							if(tmpS.TexturePaths[0][1] != string.Empty && !File.Exists(tmpS.TexturePaths[0][1])) {
								tmp[0] = tmpS.TexturePaths[0][0];
							}
							if(tmpS.TexturePaths[1][1] != string.Empty && !File.Exists(tmpS.TexturePaths[1][1])) {
								tmp[1] = Path.Combine(fm.Config.CatalogPath, tmpS.TexturePaths[1][0]);
							}
							// The solid is built, the wall is made current and then registered, so
							// AddObject acts on this wall.
							fm.RoomData.CreateWallSolid(tmpS);
							fm.CurrentWall = tmpS;
							fm.AddObject(ObjType.Wall);


							// The stored windows are copied and the list is emptied before each
							// window is recreated through the manager.
							List<SceneWindow> tmpWin = new List<SceneWindow>(tmpS.Windows);
							tmpS.Windows.Clear();

							for(int winpos = 0; winpos < tmpWin.Count; winpos++) {
								try {
									SceneWindow s = tmpWin[winpos];
									// The stored absolute URL is tried first, then the catalog
									// path joined with the relative URL; a missing file is
									// recorded and the window skipped.
									fm.CurDragFile = File.Exists(s.Url) ? s.Url : Path.Combine(fm.Config.CatalogPath, s.RelativeUrl);

									if(!File.Exists(fm.CurDragFile)) {
										_missingObjects.Add(fm.CurDragFile);
										continue; //for
									}

									fm.AddObject(ObjType.Window, true, fm.CurDragFile);
									if(tmpWin[winpos].Turned) {
										fm.CurWindow.Turn();
									}

									fm.CurWindow.ScaleWindow(s.RealSize, false);
									fm.CurWindow.Moveable = true;
									// The z component is the stored z minus the window's current
									// world z: 1.0 stored and 0.2 current gives 0.8.
									Vector3 move = new Vector3(
											(s.GetPosition().x),
											(s.GetPosition().y),
											(-fm.CurWindow.WorldPosition.z + s.GetPosition().z));
									fm.CurWindow.WinAxis = s.WinAxis;
									if(s.OuterPoly != null) {
										fm.CurWindow.InnerPoly = s.InnerPoly;
										fm.CurWindow.OuterPoly = s.OuterPoly;
									}
									fm.CurWindow.Move(move, true);
									if(s.Mirrored) {
										fm.CurWindow.Mirror();
									}
									//Version 1-> wird nicht mehr gebraucht
									if(_xmlAll.Version == 1) {
										fm.CurWindow.SetPolys();
									}

									// Sub lists child indices walked from the window's root node:
									// [2, 0] selects child 0 of child 2, and that node gets the
									// stored material.
									foreach(ChangedSubFiles cs in s.ChangedMaterials) {
										var sn = fm.CurWindow.SceneObj;
										foreach(int i2 in cs.Sub) {
											sn = sn.GetChild(i2);
										}
										fm.CurWindow.ChangeMaterial(sn, cs.RelativePath);
									}

									foreach(ChangedSubFiles cs in s.ChangedTextures) {
										var sn = fm.CurWindow.SceneObj;
										foreach(int i2 in cs.Sub) {
											sn = sn.GetChild(i2);
										}
										fm.CurWindow.ChangeTexture(sn, cs.RelativePath);
									}
									// Blocks movement along the stored axis after the window has
									// been placed.
									fm.CurWindow.BlockMoving(s.WinAxis);


								} catch(Exception ex) {
									// Window errors are always shown; debug mode adds the
									// exception text to the message.
									string err = (Globals.IsDebug)
											 ? "msgLoadWinError\n" + ex.Message
											 : ResourceHelper.GetString("msgLoadWinError") + "\n" + ResourceHelper.GetString("rsWinLoadError") + "\n";
									Globals.ShowMessage(err);
								}
							}


						} catch(Exception ex) {
							if(Globals.IsDebug) {
								Globals.ShowMessage("Fehler beim Laden einer Wand:\n\n" + ex.Message);

							}
						}
						if(LoadingProgress != null) {
							LoadingProgress.Invoke(this, null);
						}
					}
				}
				// Project dimensions are set only when there were wall records and the file is not
				// an import.
				if(value.Count > 0 && !_xmlAll.Import) {
					fm.SetProjectDimensions();
				}

				// _story is taken back from RoomData after all the walls are added.
				_story = fm.RoomData.Story;
				// Runs after every wall exists; each wall whose Windows list is not empty is
				// replaced by a version with holes.
				foreach(SceneWall s in tmpWallList) {
					if((s != null) && (s.Windows.Count > 0)) {
						fm.RoomData.ReplaceWallWithHoles(s);
					}
				}
			} catch(Exception ex) {
				if(Globals.IsDebug) {
					Globals.ShowMessage("Error while loading walls:\n\n" + ex.Message);
				}
			}
		}
	}
}
