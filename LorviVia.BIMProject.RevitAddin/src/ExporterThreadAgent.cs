/*
 * Exports the elements of a Revit document to a StruWalker BIM review file on a worker thread.
 * Start launches Run, which takes the current selection, or else every view-independent non-type
 * element, and builds one model through CreateBIMReviewDocument before serializing it to the given
 * path. ProcessElement routes each element by its runtime type to an Add… method. That method
 * turns the Revit geometry into a faceted solid, wraps it in an entity and copies identity, level,
 * phase and parameter attributes onto it. A processed-UniqueId set shared across the walk stops an
 * element from being exported twice. Progress and Error carry the outcome back to the caller.
 */
namespace LorviVia.BIMProject.RevitAddin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using AC.Applications.StruWalker.Controls;
    using AC.Shared.Geometry;
    using AC.Shared.Geometry.SolidModel;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Face = Autodesk.Revit.DB.Face;
    using Color = System.Drawing.Color;
    using Assembly = AC.Applications.StruWalker.Controls.Assembly;
    using Length = AC.Shared.Utility.Length;
    using Area = AC.Shared.Utility.Area;
    using Volume = AC.Shared.Utility.Volume;

    /// <summary>
    /// Holds the document and target path for one export and the thread that runs it. Start,
    /// WaitForFinish, ThreadIsAlive, Progress and Error are the caller's side. The private
    /// functions are reached only from Run, so when started through Start they run on the worker
    /// thread.
    /// </summary>
    internal sealed class ExporterThreadAgent
    {
        #region Constants
        /// <summary>
        /// Revit keeps lengths internally in decimal feet, and one foot is exactly 304.8 mm, so 10
        /// ft becomes 3048 mm. The area and volume factors below are the square and cube of it:
        /// 92903.04 square millimetres per square foot and 28316846.592 cubic millimetres per cubic
        /// foot.
        /// </summary>
        private const double FootToMm = 304.8;
        private const double SquareFootToSquareMm = FootToMm * FootToMm;
        private const double CubicFootToCubicMm = FootToMm * FootToMm * FootToMm;
        #endregion //Constants

        #region Variables
        /// <summary>
        /// Null until the first Start. Afterwards it keeps the last thread, so ThreadIsAlive and
        /// WaitForFinish can look at it after the export has ended.
        /// </summary>
        private Thread mThread = null;
        private UIDocument mRevitDocument = null;
        private string mFileName = null;
        #endregion //Variables

        #region Constructors
        /// <summary>
        /// Only stores the document and the target path. Nothing is read or written until Start is
        /// called.
        /// </summary>
        public ExporterThreadAgent(UIDocument revitDocument, string fileName)
        {
            mRevitDocument = revitDocument;
            mFileName = fileName;
        }
        #endregion //Constructors

        #region Properties
        public bool ThreadIsAlive
        {
            get
            {
                // False before the first Start and again once Run has returned, so another Start
                // is accepted after a finished export.
                return (mThread != null && mThread.IsAlive);
            }
        }

        /// <summary>
        /// Written by the worker. CreateBIMReviewDocument sets it to 1, adds at most 89 ticks of
        /// one plus a closing 10, and Run then subtracts 100. A run that reaches the save therefore
        /// ends at zero or below. The public setter lets the caller reset it between runs.
        /// </summary>
        public int Progress
        {
            get;
            set;
        }

        /// <summary>
        /// The exception that ended the export, or null.
        /// </summary>
        public Exception Error
        {
            get;
            private set;
        }
        #endregion //Properties

        #region Functions
        /// <summary>
        /// Refuses to start while an earlier thread is still alive. Otherwise it starts a new
        /// thread on Run with the document and path packed into a tuple, and returns at once
        /// without waiting.
        /// </summary>
        public bool Start()
        {
            if (ThreadIsAlive)
            {
                return false;     // We are already running a separate thread
            }

            // ParameterizedThreadStart passes a single object, which is why the document and path
            // travel as a tuple that Run unpacks.
            mThread = new Thread(new ParameterizedThreadStart(Run));
            mThread.Start(new Tuple<UIDocument, string>(mRevitDocument, mFileName));

            return true;
        }

        /// <summary>
        /// Blocks the caller until the worker ends. It returns immediately if no thread was started
        /// or it has already finished. Read Error afterwards to learn whether the export failed.
        /// </summary>
        public void WaitForFinish()
        {
            if (ThreadIsAlive)
            {
                mThread.Join();
            }
        }

        /// <summary>
        /// Thread body, also callable directly with the same tuple. If data is not a tuple of
        /// document and path, or the document is null, it returns without touching Progress or
        /// Error. An exception from any step, the save included, is stored in Error and skips the
        /// final progress step.
        /// </summary>
        public void Run(object data)
        {
            try
            {
                // The as-cast yields null for any other payload type, which ends the run quietly.
                Tuple<UIDocument, string> t = data as Tuple<UIDocument, string>;
                if (t != null)
                {
                    UIDocument revitDocument = t.Item1;
                    if (revitDocument != null)
                    {
                        // Holds ids only. Elements are resolved one at a time later, so stale or
                        // unresolvable ids show up as null elements there.
                        List<ElementId> elementList = new List<ElementId>();

                        // First see if there are any elements that are selected
                        if (revitDocument.Selection.GetElementIds().Count > 0)
                        {
                            // A non-empty selection limits the export to exactly those ids, in the
                            // order the selection returns them.
                            elementList.AddRange(revitDocument.Selection.GetElementIds());
                        }
                        else
                        {
                            // Get all elements visible elements within the Revit Document
                            FilteredElementCollector revitElements = new FilteredElementCollector(revitDocument.Document);
                            // Element types and view-owned items such as annotations are filtered
                            // out, leaving the model elements of the whole document.
                            elementList.AddRange(revitElements.WhereElementIsNotElementType().WhereElementIsViewIndependent().ToElementIds());
                        }

                        // Create a BIMReviewDocument from the list of elements
                        StruWalkerDocument bimReviewDocument = CreateBIMReviewDocument(revitDocument, elementList);
                        // CreateBIMReviewDocument always returns a constructed document, so in
                        // practice the save runs whenever no exception was thrown.
                        if (bimReviewDocument != null)
                        {
                            // Save it to the desired location
                            bimReviewDocument.SerializeToFile(t.Item2, StruWalkerDocument.FileFormat.Serialised, new AdditionalSerialisedData());
                        }
                        // Runs after the save, even if nothing was serialized. Against the budget
                        // described on Progress, 450 elements give clickStep 6 and 75 ticks: 1 +
                        // 75 + 10 = 86, and 86 - 100 = -14.
                        UpdateProgress(-100);
                    }
                }
            }
            catch (Exception ex)
            {
                // Kept for the caller: an exception left unhandled on the worker thread would end
                // the host.
                Error = ex;
            }
        }
        #endregion //Functions

        #region Private functions
        /// <summary>
        /// Builds one BIM review document holding a single Revit-sourced model named after the
        /// project title. The attribute schema is registered first. Then each id is loaded and
        /// passed through ProcessElement with one processed-id set shared by the whole walk.
        /// Geometry keeps Revit's foot coordinates and the model scale turns them into millimetres,
        /// while Length, Area and Volume attributes are converted one by one as they are stored.
        /// </summary>
        private StruWalkerDocument CreateBIMReviewDocument(UIDocument revitDocument, List<ElementId> elementList)
        {
            // The document type and the model source tag the output as a BIM review of Revit data.
            // Only one model is ever added here.
            StruWalkerDocument bimReviewDocument = new StruWalkerDocument(StruWalkerDocument.DocumentType.BIMReview);
            StruWalkerModel bimReviewModel = new StruWalkerModel(StruWalkerModel.ModelSource.Revit);
            //put model name as revit project title 
            bimReviewModel.Name = mRevitDocument.Document.Title;

            #region Attribute Definitions
            // Must run before any element is processed. AddParameterValue looks definitions up by
            // name, and without this step a name such as 'length' would be defined from the type
            // of whichever Revit parameter came first.
            CreateAttributeDefinitions(bimReviewModel);
            #endregion //Attribute Definitions

            // Update the progress to 1
            Progress = 1;

            int totalElementCount = elementList.Count;
            // Ticks once every clickStep ids, so at most 89 ticks fire whatever the count. For 450
            // ids clickStep is 450/90 + 1 = 6 and 75 ticks fire. For 50 ids it is 1 and 50 fire.
            // The + 1 also keeps the modulo below from dividing by zero when there are fewer than
            // 90 ids.
            int clickStep = (totalElementCount / 90) + 1;
            int totalCount = 0;

            // Passed down through every exporter. A UniqueId is added only once its element has
            // produced an entity or assembly, or has been merged into a curtain wall. An element
            // that produced nothing can therefore be tried again if it is reached a second time.
            HashSet<string> processedIds = new HashSet<string>();

            // Retrieve all visible elements and create a Towable entity for them
            foreach (ElementId id in elementList)
            {
                // Unresolvable ids give null here. They are skipped but still count toward
                // progress.
                Element element = revitDocument.Document.GetElement(id);

                //Skip masses
                if (element != null)
                {
                    // Masses are filtered only at this top level. One reached through a group
                    // member list or a family's sub-components goes through ProcessElement
                    // unfiltered.
                    if (element.Category != null && element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Mass)
                    {
                        continue;
                    }

                    // A null parent assembly means top-level elements attach only to the model, or
                    // to assemblies they create themselves.
                    ProcessElement(bimReviewModel, revitDocument, element, null, ref processedIds);
                }

                // Counts every id, skipped or not, so the tick schedule depends only on the list
                // length.
                totalCount++;

                if (totalCount % clickStep == 0)
                {
                    UpdateProgress(1);
                }
            }

            // Closing 10 points once the loop is done, before the model is attached.
            UpdateProgress(10);

            // Update some BIM Reivew Document
            bimReviewModel.ModelScale = FootToMm * Vector3.One;

            // Add the model to the BIM Review Document
            bimReviewDocument.AddModel(bimReviewModel);

            // Runs after AddModel, so it walks the entities of every model the document now holds.
            foreach (Entity entity in bimReviewDocument.Models.SelectMany(x => x.Entities))
            {
                // Every exported entity is set to display as a shape, replacing whatever flags the
                // Entity constructor gave it.
                entity.DisplayFlags = Entity.DisplayFlag.DisplayAsShape;
            }

            return bimReviewDocument;
        }

        /// <summary>
        /// Updates the progress by a given increment
        /// </summary>
        /// <param name="increment"></param>
        private void UpdateProgress(int increment)
        {
            // Accepts negative increments. Run uses -100 at the end.
            Progress += increment;
        }

        /// <summary>
        /// Registers the fixed attribute schema on the model. Identity and naming fields are
        /// strings, ElementID is an int, and measurement fields are Length, Area, Volume or double.
        /// The measurement names are lowercase, so a Revit parameter of the same name, which
        /// AddParameterValue lowercases, resolves to these definitions and is stored with their
        /// type and conversion.
        /// </summary>
        private void CreateAttributeDefinitions(StruWalkerModel model)
        {
            // Required attributes
            model.AddAttributeDefinition("UniqueElementID", typeof(string));
            model.AddAttributeDefinition("ElementID", typeof(int));
            model.AddAttributeDefinition("FamilyID", typeof(string));
            model.AddAttributeDefinition("Category", typeof(string));
            model.AddAttributeDefinition("Family", typeof(string));
            model.AddAttributeDefinition("Type", typeof(string));
            model.AddAttributeDefinition("Mark", typeof(string));
            model.AddAttributeDefinition("Description", typeof(string));
            model.AddAttributeDefinition("Level", typeof(string));
            // Room and Space are set only by AddFamilyInstance. Every other exporter leaves them
            // absent.
            model.AddAttributeDefinition("Room", typeof(string));
            model.AddAttributeDefinition("Space", typeof(string));
            model.AddAttributeDefinition("Phase Created", typeof(string));
            model.AddAttributeDefinition("Phase Demolished", typeof(string));
            // PartID is filled only for family instances, with the id of their family symbol.
            model.AddAttributeDefinition("PartID", typeof(string));
            model.AddAttributeDefinition("ElementType", typeof(string));
            // These nine measurement names are the ones PopulateRequiredAttributes defaults to
            // zero. The length and height fallbacks later test for that zero.
            model.AddAttributeDefinition("length", typeof(Length));
            model.AddAttributeDefinition("width", typeof(Length));
            model.AddAttributeDefinition("height", typeof(Length));
            model.AddAttributeDefinition("area", typeof(Area));
            model.AddAttributeDefinition("volume", typeof(Volume));
            model.AddAttributeDefinition("perimeter", typeof(Length));
            model.AddAttributeDefinition("size", typeof(double));
            model.AddAttributeDefinition("overallheight", typeof(Length));
            model.AddAttributeDefinition("overallwidth", typeof(Length));
        }

        /// <summary>
        /// Gives each measurement attribute a zero, and Category, Family and Description an empty
        /// string, when the entity has no value yet. It never overwrites a value already present.
        /// Most exporters call it right after creating the entity, so the zeros are what the length
        /// and height fallbacks test for. Topography calls it last, so there it only fills gaps.
        /// </summary>
        void PopulateRequiredAttributes(Entity entity)
        {
            object val;
            // GetAttribute<object> serves only as an existence test, and val is discarded.
            if (!entity.GetAttribute<object>("length", out val))
            {
                entity.SetAttribute<Length>("length", (Length)0.0);
            }
            if (!entity.GetAttribute<object>("width", out val))
            {
                entity.SetAttribute<Length>("width", (Length)0.0);
            }
            if (!entity.GetAttribute<object>("height", out val))
            {
                entity.SetAttribute<Length>("height", (Length)0.0);
            }
            if (!entity.GetAttribute<object>("area", out val))
            {
                entity.SetAttribute<Area>("area", (Area)0.0);
            }
            if (!entity.GetAttribute<object>("volume", out val))
            {
                entity.SetAttribute<Volume>("volume", (Volume)0.0);
            }
            if (!entity.GetAttribute<object>("perimeter", out val))
            {
                entity.SetAttribute<Length>("perimeter", (Length)0.0);
            }
            if (!entity.GetAttribute<object>("size", out val))
            {
                // size is a plain double with no unit type, so its default is a bare 0.
                entity.SetAttribute<double>("size", 0);
            }
            if (!entity.GetAttribute<object>("overallheight", out val))
            {
                entity.SetAttribute<Length>("overallheight", (Length)0.0);
            }
            if (!entity.GetAttribute<object>("overallwidth", out val))
            {
                entity.SetAttribute<Length>("overallwidth", (Length)0.0);
            }
            // Only these three strings get empty defaults. Type, Level, Room, Space and the phase
            // attributes stay absent unless something sets them.
            if (!entity.GetAttribute<object>("Category", out val))
            {
                entity.SetAttribute<string>("Category", string.Empty);
            }
            if (!entity.GetAttribute<object>("Family", out val))
            {
                entity.SetAttribute<string>("Family", string.Empty);
            }
            if (!entity.GetAttribute<object>("Description", out val))
            {
                entity.SetAttribute<string>("Description", string.Empty);
            }
        }

        /// <summary>
        /// Same defaults for a group assembly. ProcessGroup calls this after processing the members
        /// but before setting the group's own attributes, so Category, Family and Description are
        /// then overwritten with real values.
        /// </summary>
        void PopulateRequiredAttributes(Assembly assembly)
        {
            object val;
            // As in the entity overload, the probe only checks that the attribute exists; the
            // value read is unused.
            if (!assembly.GetAttribute<object>("length", out val))
            {
                assembly.SetAttribute<Length>("length", (Length)0.0);
            }
            if (!assembly.GetAttribute<object>("width", out val))
            {
                assembly.SetAttribute<Length>("width", (Length)0.0);
            }
            if (!assembly.GetAttribute<object>("height", out val))
            {
                assembly.SetAttribute<Length>("height", (Length)0.0);
            }
            if (!assembly.GetAttribute<object>("area", out val))
            {
                assembly.SetAttribute<Area>("area", (Area)0.0);
            }
            if (!assembly.GetAttribute<object>("volume", out val))
            {
                assembly.SetAttribute<Volume>("volume", (Volume)0.0);
            }
            if (!assembly.GetAttribute<object>("perimeter", out val))
            {
                assembly.SetAttribute<Length>("perimeter", (Length)0.0);
            }
            if (!assembly.GetAttribute<object>("size", out val))
            {
                assembly.SetAttribute<double>("size", 0);
            }
            if (!assembly.GetAttribute<object>("overallheight", out val))
            {
                assembly.SetAttribute<Length>("overallheight", (Length)0.0);
            }
            if (!assembly.GetAttribute<object>("overallwidth", out val))
            {
                assembly.SetAttribute<Length>("overallwidth", (Length)0.0);
            }
            if (!assembly.GetAttribute<object>("Category", out val))
            {
                assembly.SetAttribute<string>("Category", string.Empty);
            }
            if (!assembly.GetAttribute<object>("Family", out val))
            {
                assembly.SetAttribute<string>("Family", string.Empty);
            }
            if (!assembly.GetAttribute<object>("Description", out val))
            {
                assembly.SetAttribute<string>("Description", string.Empty);
            }
        }


        /// <summary>
        /// Copies one Revit parameter onto the entity under its lowercased name. The first time a
        /// name is seen, its definition is created from the parameter's type. After that, the
        /// definition's DataType decides how every parameter of that name is read, whatever that
        /// parameter's own type. Lengths, areas and volumes are converted to millimetre units.
        /// Other doubles, including angles, slopes and forces, are stored exactly as AsDouble
        /// returns them. Parameters without a value, and types outside the switch, are skipped.
        /// </summary>
        private void AddParameterValue(Parameter param, Entity entity, StruWalkerModel model)
        {
            if (!param.HasValue)
            {
                // A parameter that exists but holds no value leaves any earlier value under the
                // same name untouched.
                return;
            }
            // Lowercasing folds names that differ only in case into one key. For example 'Width'
            // becomes 'width' and meets the Length definition registered up front.
            string paramName = param.Definition.Name.ToLower();

            // The Revit Mark parameter is stored as 'Revit mark', not under 'mark'. The schema's
            // 'Mark' attribute is not filled from here.
            if(paramName=="mark")
            {
                paramName = "Revit " + paramName;
            }
            // Create paramter definition if its not yet been added
            AttributeDefinition paramDefinition = model.GetAttributeDefinition(paramName);

            // A definition that already exists, whether from the schema or an earlier element, is
            // reused as is, and the switch is not consulted.
            if (paramDefinition == null)
            {
                Type paramType = null;
                // Matched on the name of the parameter-type enum. Only the names listed here
                // create a definition. Any other type, and Invalid, return before anything is
                // stored.
                switch (param.Definition.ParameterType.ToString())
                {
                    case "YesNo":
                        paramType = typeof(bool);
                        break;
                    case "Length":
                        paramType = typeof(Length);
                        break;
                    case "Area":
                        paramType = typeof(Area);
                        break;
                    case "Volume":
                        paramType = typeof(Volume);
                        break;
                    case "Text":
                    case "URL":
                        paramType = typeof(string);
                        break;
                    case "Integer":
                        paramType = typeof(int);
                        break;
                    case "Number":
                    case "Angle":
                    case "Stress":
                    case "Slope":
                    case "Force":
                    case "LinearForce":
                    case "AreaForce":
                        paramType = typeof(double);
                        break;
                    case "Invalid":
                    default:
                        // Returning here also means no definition is created, so the same
                        // unsupported parameter is examined again on every element.
                        return;
                }

                // AddAttributeDefinition returns the new definition, and the branches below read
                // its DataType.
                paramDefinition = model.AddAttributeDefinition(paramName, paramType);
            }

            // Parse the paramater depending on its value
            if (paramDefinition.DataType == typeof(bool))
            {
                // Read from the display string: only an exact 'Yes' gives true, and any other text
                // or a null string gives false.
                entity.SetAttribute<bool>(paramName, param.AsValueString() == "Yes");
            }
            else if (paramDefinition.DataType == typeof(int))
            {
                // An integer definition reads AsInteger. A same-named parameter of another storage
                // type reaching this branch is read through it all the same.
                entity.SetAttribute<int>(paramName, param.AsInteger());
            }
            else if (paramDefinition.DataType == typeof(double))
            {
                // No unit conversion here. An angle, for example, is stored in Revit's internal
                // unit, not in degrees.
                entity.SetAttribute<double>(paramName, param.AsDouble());
            }
            else if (paramDefinition.DataType == typeof(Length))
            {
                // Example: 2.5 ft read by AsDouble is stored as 2.5 × 304.8 = 762 mm.
                entity.SetAttribute<Length>(paramName, (Length)(param.AsDouble() * FootToMm));
            }
            else if (paramDefinition.DataType == typeof(Area))
            {
                // Example: 10 square feet is stored as 10 × 92903.04 = 929030.4 square
                // millimetres.
                entity.SetAttribute<Area>(paramName, (Area)(param.AsDouble() * SquareFootToSquareMm));
            }
            else if (paramDefinition.DataType == typeof(Volume))
            {
                // Example: 1 cubic foot is stored as 28316846.592 cubic millimetres.
                entity.SetAttribute<Volume>(paramName, (Volume)(param.AsDouble() * CubicFootToCubicMm));
            }
            else
            {
                // String definitions try the raw string first, then the display string, then an
                // empty string, so null is never stored.
                entity.SetAttribute<string>(paramName, param.AsString() ?? param.AsValueString() ?? string.Empty);
            }
        }

        /// <summary>
        /// Same type mapping and conversions as the entity overload, applied to a group's assembly.
        /// It writes through the assembly's own SetAttribute, so group parameters land on the
        /// assembly and not on its member entities.
        /// </summary>
        private void AddParameterValue(Parameter param, Assembly assembly, StruWalkerModel model)
        {
            if (!param.HasValue)
            {
                return;
            }
            string paramName = param.Definition.Name.ToLower();

            if (paramName == "mark")
            {
                paramName = "Revit " + paramName;
            }

            // Create paramter definition if its not yet been added
            AttributeDefinition paramDefinition = model.GetAttributeDefinition(paramName);

            if (paramDefinition == null)
            {
                Type paramType = null;
                switch (param.Definition.ParameterType.ToString())
                {
                    case "YesNo":
                        paramType = typeof(bool);
                        break;
                    case "Length":
                        paramType = typeof(Length);
                        break;
                    case "Area":
                        paramType = typeof(Area);
                        break;
                    case "Volume":
                        paramType = typeof(Volume);
                        break;
                    case "Text":
                    case "URL":
                        paramType = typeof(string);
                        break;
                    case "Integer":
                        paramType = typeof(int);
                        break;
                    case "Number":
                    case "Angle":
                    case "Stress":
                    case "Slope":
                    case "Force":
                    case "LinearForce":
                    case "AreaForce":
                        paramType = typeof(double);
                        break;
                    case "Invalid":
                    default:
                        return;
                }

                model.AddAttributeDefinition(paramName, paramType);
            }
            // Looked up again by name, whether it was just created or already existed, so the
            // value is always read through the definition the model holds.
            paramDefinition = model.GetAttributeDefinition(paramName);
            // Parse the paramater depending on its value
            if (paramDefinition.DataType == typeof(bool))
            {
                assembly.SetAttribute<bool>(paramName, param.AsValueString() == "Yes");
            }
            else if (paramDefinition.DataType == typeof(int))
            {
                assembly.SetAttribute<int>(paramName, param.AsInteger());
            }
            else if (paramDefinition.DataType == typeof(double))
            {
                assembly.SetAttribute<double>(paramName, param.AsDouble());
            }
            else if (paramDefinition.DataType == typeof(Length))
            {
                assembly.SetAttribute<Length>(paramName, (Length)(param.AsDouble() * FootToMm));
            }
            else if (paramDefinition.DataType == typeof(Area))
            {
                assembly.SetAttribute<Area>(paramName, (Area)(param.AsDouble() * SquareFootToSquareMm));
            }
            else if (paramDefinition.DataType == typeof(Volume))
            {
                assembly.SetAttribute<Volume>(paramName, (Volume)(param.AsDouble() * CubicFootToCubicMm));
            }
            else
            {
                assembly.SetAttribute<string>(paramName, param.AsString() ?? param.AsValueString() ?? string.Empty);
            }
        }

        /// <summary>
        /// Hands one element to the exporter for its kind, and does nothing for null or already
        /// processed elements. The order of tests matters. FamilyInstance comes first. A wall with
        /// a CurtainGrid is caught before the general Wall test. Anything unmatched goes to
        /// AddMiscElementEntity, which exports only a few categories. The geometryElement local is
        /// passed by ref and is overwritten by the exporter.
        /// </summary>
        private void ProcessElement(StruWalkerModel model, UIDocument revitDocument, Element element, Assembly parentAssembly, ref HashSet<string> processedIDs)
        {
            // Check the element isn't null and doesn't already exist in the processed IDs
            if (element == null || processedIDs.Contains(element.UniqueId))
            {
                // UniqueId is the dedup key, so an element reached twice, for example at top level
                // and again as a group member, is exported only by whichever path gets there
                // first.
                return;
            }

            // Set up a geometry element and message variable
            GeometryElement geometryElement = null;

            // Get the element depending on its type
            if (element is FamilyInstance)
            {
                // The as-cast cannot yield null here because the is-test above has just passed.
                AddFamilyInstance(model, revitDocument, element as FamilyInstance, ref geometryElement, parentAssembly, ref processedIDs);    

            }
            else if (element is Autodesk.Revit.DB.Architecture.TopographySurface)
            {
                // Topography takes no parent assembly, so a toposurface inside a group is not
                // attached to the group's assembly.
                AddTopographyEntity(model, revitDocument, element, ref geometryElement, ref processedIDs);
            }
            else if (element is Wall && ((Wall)element).CurtainGrid != null)
            {
                // singleItem is true here, so the whole curtain wall, mullions and panels
                // together, becomes one entity.
                AddCurtainWallAssembly(model, revitDocument, element as Wall, ref geometryElement, true, parentAssembly, ref processedIDs);
            }
            else if (element is Extrusion || element is Sweep || element is HostObject ||
                element is MEPSystem || element is Autodesk.Revit.DB.Structure.Rebar || element is Wall)
            {
                AddElementEntity(model, revitDocument, element, ref geometryElement, parentAssembly, ref processedIDs);
            }
            else if (element is Group)
            {
                // Groups are always processed with no parent, whatever parentAssembly holds, so a
                // nested group's assembly is not linked to the enclosing one. The geometryElement
                // local is not used for groups.
                ProcessGroup(model, revitDocument, element as Group, null, ref processedIDs);
            }
            else if (element is ImportInstance)
            {
                // ImportInstance derives from Instance, so this cast succeeds for every element
                // reaching this branch.
                Instance instance = element as Instance;

                if (instance != null)
                {
                    AddInstanceEntity(model, revitDocument, instance, ref geometryElement, parentAssembly, ref processedIDs);
                }
            }
            else
            {
                // Gets the ref local like the others, but only the categories AddMiscElementEntity
                // accepts produce an entity.
                AddMiscElementEntity(model, revitDocument, element, ref geometryElement, parentAssembly, ref processedIDs);
            }
        }

        /// <summary>
        /// Turns a group into an assembly. Every member is processed into it first, so members
        /// already exported at top level are skipped and do not join it. The assembly then gets
        /// defaults, identity, naming, level, phase and parameter attributes, plus a length from
        /// the frame cut length or else the instance length parameter. It is then added to the
        /// model. The group's UniqueId is recorded only at the end.
        /// </summary>
        private void ProcessGroup(StruWalkerModel model, UIDocument revitDocument, Group elementGroup, Assembly parentAssembly, ref HashSet<string> processedIDs)
        {
            // Created before the members so each member's exporter can add its entity to it
            // through parentAssembly.
            Assembly assembly = new Assembly(model);

            foreach (ElementId id in elementGroup.GetMemberIds())
            {
                Element element = revitDocument.Document.GetElement(id);
                // A member id that no longer resolves gives null, which ProcessElement ignores.
                ProcessElement(model, revitDocument, element, assembly, ref processedIDs);
            }

            // Runs after the members and before the group's own setters below, so it only
            // contributes the measurement zeros and any placeholders those setters do not replace.
            PopulateRequiredAttributes(assembly);

            // Add any assembly parameters
            assembly.SetAttribute<string>("UniqueElementID", elementGroup.UniqueId);
            assembly.SetAttribute<int>("ElementID", elementGroup.Id.IntegerValue);
            // FamilyID for a group is the export GUID of the group element itself, as a string.
            assembly.SetAttribute<string>("FamilyID", ExportUtils.GetExportId(mRevitDocument.Document, elementGroup.Id).ToString());

            // Type comes from the group's type element, while Family takes the group's own name.
            Element type = revitDocument.Document.GetElement(elementGroup.GetTypeId());
            if (type != null)
            {
                assembly.SetAttribute<string>("Type", type.Name);
            }

            assembly.SetAttribute<string>("Family", elementGroup.Name);

            // Without a category, Category is empty and Description falls back to the bare group
            // name.
            if (elementGroup.Category != null)
            {
                assembly.SetAttribute<string>("Category", elementGroup.Category.Name);
                assembly.SetAttribute<string>("Description", string.Format("{0} - {1}", elementGroup.Category.Name, elementGroup.Name));
            }
            else
            {
                assembly.SetAttribute<string>("Category", string.Empty);
                assembly.SetAttribute<string>("Description", elementGroup.Name);
            }

            // Level and the phases are set only when the id resolves to an element of that class.
            // Otherwise the attribute stays absent, since none of these three are defaulted.
            Level level = revitDocument.Document.GetElement(elementGroup.LevelId) as Level;
            if (level != null)
            {
                assembly.SetAttribute<string>("Level", level.Name);

            }

            Phase phaseCreated = revitDocument.Document.GetElement(elementGroup.CreatedPhaseId) as Phase;
            if (phaseCreated != null)
            {
                assembly.SetAttribute<string>("Phase Created", phaseCreated.Name);
            }

            Phase phaseDemolished = revitDocument.Document.GetElement(elementGroup.DemolishedPhaseId) as Phase;
            if (phaseDemolished != null)
            {
                assembly.SetAttribute<string>("Phase Demolished", phaseDemolished.Name);
            }

            // Copied after the fixed attributes, so a group parameter whose lowercased name
            // matches one of them, such as 'length', overwrites it.
            foreach (Parameter param in elementGroup.Parameters)
            {
                AddParameterValue(param, assembly, model);
            }

            // Add dimensions, if set, and not already set by a parameter
            Parameter groupParam = elementGroup.get_Parameter(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH);

            // Unlike the entity exporters, this does not check the current length: a length
            // parameter that exists always wins. INSTANCE_LENGTH_PARAM is tried only when the
            // frame cut length parameter is absent. Example: a cut length of 8 ft gives 2438.4 mm.
            if (groupParam != null)
            {
                double val = groupParam.AsDouble();
                assembly.SetAttribute<Length>("length", (Length)(val * FootToMm));
            }
            else
            {
                groupParam = elementGroup.get_Parameter(BuiltInParameter.INSTANCE_LENGTH_PARAM);
                if (groupParam != null)
                {
                    double val = groupParam.AsDouble();
                    assembly.SetAttribute<Length>("length", (Length)(val * FootToMm));
                }
            }

            // The assembly is added even when none of its members produced an entity.
            model.AddAssembly(assembly);
            processedIDs.Add(elementGroup.UniqueId);
        }

        /// <summary>
        /// Exports a family instance as one entity, built from its fine-detail geometry meshed and
        /// merged into a faceted solid. Nested sub-components are processed first into a
        /// sub-assembly. When there are any, the new entity joins that sub-assembly, which is then
        /// linked under parentAssembly and added to the model. Otherwise the entity joins
        /// parentAssembly directly. No entity is made, and the instance's UniqueId is not recorded,
        /// when the geometry is null or yields no triangles.
        /// </summary>
        private void AddFamilyInstance(StruWalkerModel model, UIDocument revitDocument, FamilyInstance instance, ref GeometryElement referenceElement, Assembly parentAssembly, ref HashSet<string> processedIDs)
        {
            // Create new geometry options for this element
            Options opts = mRevitDocument.Application.Application.Create.NewGeometryOptions();
            opts.ComputeReferences = false;
            // Fine detail gives the densest geometry the family offers. References are not
            // computed because only the shape is read.
            opts.DetailLevel = ViewDetailLevel.Fine;

            // Retrieve the geometry object from the element
            GeometryElement geometryElement = instance.get_Geometry(opts);
            if (geometryElement != null)
            {
                // referenceElement receives its own get_Geometry result and is passed through
                // CreateSolid, which does not change it.
                referenceElement = instance.get_Geometry(opts);

                Assembly subElementAssembly = null;
                // Get the nested sub elements
                ICollection<ElementId> subElementIds = instance.GetSubComponentIds();
                // Sub-components, such as shared nested families, each go through ProcessElement
                // with the sub-assembly as parent, skipping any whose UniqueId is already
                // recorded.
                if (subElementIds.Count > 0)
                {
                    subElementAssembly = new Assembly(model);
                    foreach (ElementId subId in subElementIds)
                    {
                        Element subElement = revitDocument.Document.GetElement(subId);
                        if (!processedIDs.Contains(subElement.UniqueId))
                        {
                            ProcessElement(model, revitDocument, subElement, subElementAssembly, ref processedIDs);
                        }
                    }
                }

                //Getting the Meshes
                GeometryElement geomElement = geometryElement;
                // Collects every mesh in the geometry: solids are triangulated face by face and
                // geometry instances are expanded. Geometry nested in the family is therefore
                // merged into this one solid.
                IEnumerable<Autodesk.Revit.DB.Mesh> meshes = RetrieveRevitMeshes(geometryElement, ref geomElement);
                // Null when no triangles were found, which ends the method without an entity for
                // this instance.
                FacetedSolid gsolid = CreateSolid(meshes, ref referenceElement);

                //Getting the material
                List<Autodesk.Revit.DB.Material> matList = new List<Autodesk.Revit.DB.Material>();
                // Only ids that resolve to a Material are kept. The first one in the returned
                // order decides the entity colour.
                var matIds = instance.GetMaterialIds(true);

                foreach (ElementId id in matIds)
                {
                    Autodesk.Revit.DB.Material material = revitDocument.Document.GetElement(id) as Autodesk.Revit.DB.Material;
                    if (material != null)
                    {
                        matList.Add(material);
                    }
                }

                // Generate a new body for this object
                if (gsolid != null)
                {
                    Body body = new Body(model, gsolid);

                    Entity newEntity = null;

                    // With a material, the entity gets its red, green and blue with full opacity.
                    // Without one, the Entity constructor's default colour applies.
                    if (matList.Count > 0)
                    {
                        Autodesk.Revit.DB.Material entityMat = matList.First();
                        if (entityMat != null)
                        {
                            newEntity = new Entity(model, body, AC.Shared.Geometry.Matrix4.Identity
                            , System.Drawing.Color.FromArgb(entityMat.Color.Red, entityMat.Color.Green, entityMat.Color.Blue));
                        }                 
                    }
                    else
                    {
                        newEntity = new Entity(model, body, AC.Shared.Geometry.Matrix4.Identity);
                    }                                       

                    #region Add Attributes
                    // Defaults come first, so the length fallbacks below see zero unless a copied
                    // parameter has already supplied a length.
                    PopulateRequiredAttributes(newEntity);
                    newEntity.SetAttribute<string>("UniqueElementID", instance.UniqueId);
                    newEntity.SetAttribute<int>("ElementID", instance.Id.IntegerValue);
                    // FamilyID is the export GUID of the family, not of the instance, so every
                    // instance of one family carries the same value.
                    newEntity.SetAttribute<string>("FamilyID", ExportUtils.GetExportId(mRevitDocument.Document, instance.Symbol.Family.Id).ToString());
                    newEntity.SetAttribute<string>("Family", instance.Symbol.Family.Name);
                    // Type takes the instance's own name, and Family takes the family's name
                    // through the symbol.
                    newEntity.SetAttribute<string>("Type", instance.Name);

                    newEntity.SetAttribute<string>("PartID", instance.Symbol.Id.ToString());

                    if (instance.Category != null)
                    {
                        newEntity.SetAttribute<string>("Category", instance.Category.Name);
                        newEntity.SetAttribute<string>("Description", string.Format("{0} - {1}", instance.Category.Name, instance.Name));
                    }
                    else
                    {
                        newEntity.SetAttribute<string>("Category", string.Empty);
                        newEntity.SetAttribute<string>("Description", instance.Name);
                    }


                    // Room and Space are looked up in the instance's creation phase. Any failure
                    // in the lookup leaves the attribute absent rather than stopping the export.
                    Autodesk.Revit.DB.Architecture.Room room = GetRoom(revitDocument, instance);
                    if (room != null)
                    {
                        newEntity.SetAttribute<string>("Room", room.Name);
                    }

                    Autodesk.Revit.DB.Mechanical.Space space = GetSpace(revitDocument, instance);
                    if (space != null)
                    {
                        newEntity.SetAttribute<string>("Space", space.Name);
                    }

                    // Absent when the instance's LevelId does not resolve to a Level.
                    Level level = revitDocument.Document.GetElement(instance.LevelId) as Level;
                    if (level != null)
                    {
                        newEntity.SetAttribute<string>("Level", level.Name);
                    }

                    Phase phaseCreated = revitDocument.Document.GetElement(instance.CreatedPhaseId) as Phase;
                    if (phaseCreated != null)
                    {
                        newEntity.SetAttribute<string>("Phase Created", phaseCreated.Name);
                    }

                    Phase phaseDemolished = revitDocument.Document.GetElement(instance.DemolishedPhaseId) as Phase;
                    if (phaseDemolished != null)
                    {
                        newEntity.SetAttribute<string>("Phase Demolished", phaseDemolished.Name);
                    }

                    // Instance parameters are copied first and type parameters second, so a type
                    // parameter with the same lowercased name overwrites the instance's value.
                    foreach (Parameter param in instance.Parameters)
                    {
                        AddParameterValue(param, newEntity, model);
                    }
                    foreach (Parameter param in instance.Symbol.Parameters)
                    {
                        AddParameterValue(param, newEntity, model);
                    }
                    #endregion

                    #region Calculate the length
                    Length length;

                    // Takes the length from the first of frame cut length, instance length and
                    // curve length that exists, but only while the stored length is still zero.
                    // Each else branch runs only when the test before it failed, so a non-zero
                    // length already set by a copied parameter passes through the whole chain
                    // unchanged. Example: an instance with only a cut length of 12 ft, and no
                    // other length, gets 3657.6 mm.
                    Parameter lengthParam = instance.get_Parameter(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH);
                    if (lengthParam != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                    {
                        double val = lengthParam.AsDouble();
                        newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                    }
                    else
                    {
                        lengthParam = instance.get_Parameter(BuiltInParameter.INSTANCE_LENGTH_PARAM);
                        if (lengthParam != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                        {
                            double val = lengthParam.AsDouble();
                            newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                        }
                        else
                        {
                            lengthParam = instance.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH);
                            if (lengthParam != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                            {
                                double val = lengthParam.AsDouble();
                                newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                            }
                        }
                    }

                    // Structural column with analytical model attached
                    if (instance.Category != null && instance.Category.Id.Equals(revitDocument.Document.Settings.Categories[BuiltInCategory.OST_StructuralColumns].Id))
                    {
                        lengthParam = instance.GetAnalyticalModel()?.get_Parameter(BuiltInParameter.GENERIC_LENGTH);
                        if (lengthParam != null)
                        {
                            double val = lengthParam.AsDouble();
                            newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                        }
                    }
                    #endregion

                    // The instance's own entity joins the sub-assembly built from its
                    // sub-components. That assembly is nested under parentAssembly and added to
                    // the model only now, after its members.
                    if (subElementAssembly != null)
                    {
                        subElementAssembly.AddEntity(newEntity);
                        subElementAssembly.ParentAssembly = parentAssembly;
                        model.AddAssembly(subElementAssembly);
                    }
                    else if (parentAssembly != null)
                    {
                        // Without sub-components, the entity goes straight into the caller's
                        // assembly, if there is one.
                        parentAssembly.AddEntity(newEntity);
                    }

                    // Add this entity model
                    model.AddEntity(newEntity);
                    processedIDs.Add(instance.UniqueId);
                }
            }
        }

        /// <summary>
        /// Exports an import instance the same way as a family instance, but with no sub-components
        /// and no Room, Space or PartID. FamilyID and Family come from the instance itself and Type
        /// from its type element. The length fallback adds the generic length as a fourth choice.
        /// </summary>
        private void AddInstanceEntity(StruWalkerModel model, UIDocument revitDocument, Instance instance, ref GeometryElement referenceElement, Assembly parentAssembly, ref HashSet<string> processedIDs)
        {
            // Create new geometry options for this element
            Options opts = mRevitDocument.Application.Application.Create.NewGeometryOptions();
            opts.ComputeReferences = false;
            opts.DetailLevel = ViewDetailLevel.Fine;

            // Retrieve the geometry object from the element
            GeometryElement geometryElement = instance.get_Geometry(opts);
            if (geometryElement != null)
            {
                referenceElement = instance.get_Geometry(opts);

                //Find solid from geometry object.
                GeometryElement geomElement = geometryElement;
                IEnumerable<Autodesk.Revit.DB.Mesh> meshes = RetrieveRevitMeshes(geometryElement, ref geomElement);
                // Same merging path as family instances: every mesh and triangulated solid face,
                // including those inside geometry instances, goes into one solid.
                FacetedSolid gsolid = CreateSolid(meshes, ref referenceElement);

                //Getting the material
                List<Autodesk.Revit.DB.Material> matList = new List<Autodesk.Revit.DB.Material>();
                var matIds = instance.GetMaterialIds(true);

                foreach (ElementId id in matIds)
                {
                    Autodesk.Revit.DB.Material material = revitDocument.Document.GetElement(id) as Autodesk.Revit.DB.Material;
                    if (material != null)
                    {
                        matList.Add(material);
                    }
                }

                // Generate a new body for this object
                if (gsolid != null)
                {
                    Body body = new Body(model, gsolid);
                    Entity newEntity = null;

                    if (matList.Count > 0)
                    {
                        Autodesk.Revit.DB.Material entityMat = matList.First();
                        if (entityMat != null)
                        {
                            newEntity = new Entity(model, body, AC.Shared.Geometry.Matrix4.Identity
                            , System.Drawing.Color.FromArgb(entityMat.Color.Red, entityMat.Color.Green, entityMat.Color.Blue));
                        }
                    }
                    else
                    {
                        newEntity = new Entity(model, body, AC.Shared.Geometry.Matrix4.Identity);
                    }

                    PopulateRequiredAttributes(newEntity);
                    newEntity.SetAttribute<string>("UniqueElementID", instance.UniqueId);
                    newEntity.SetAttribute<int>("ElementID", instance.Id.IntegerValue);
                    // FamilyID here is the instance's own export GUID, since an import instance
                    // has no family.
                    newEntity.SetAttribute<string>("FamilyID", ExportUtils.GetExportId(mRevitDocument.Document, instance.Id).ToString());

                    Element type = revitDocument.Document.GetElement(instance.GetTypeId());
                    if (type != null)
                    {
                        newEntity.SetAttribute<string>("Type", type.Name);
                    }

                    newEntity.SetAttribute<string>("Family", instance.Name);

                    if (instance.Category != null)
                    {
                        newEntity.SetAttribute<string>("Category", instance.Category.Name);
                        newEntity.SetAttribute<string>("Description", string.Format("{0} - {1}", instance.Category.Name, instance.Name));
                    }
                    else
                    {
                        newEntity.SetAttribute<string>("Category", string.Empty);
                        newEntity.SetAttribute<string>("Description", instance.Name);
                    }

                    // Parameters are copied before Level and the phases are set, so those three
                    // fixed attributes are written after any parameter values.
                    foreach (Parameter parameter in instance.Parameters)
                    {
                        AddParameterValue(parameter, newEntity, model);
                    }

                    Level level = revitDocument.Document.GetElement(instance.LevelId) as Level;
                    if (level != null)
                    {
                        newEntity.SetAttribute<string>("Level", level.Name);
                    }

                    Phase phaseCreated = revitDocument.Document.GetElement(instance.CreatedPhaseId) as Phase;
                    if (phaseCreated != null)
                    {
                        newEntity.SetAttribute<string>("Phase Created", phaseCreated.Name);
                    }

                    Phase phaseDemolished = revitDocument.Document.GetElement(instance.DemolishedPhaseId) as Phase;
                    if (phaseDemolished != null)
                    {
                        newEntity.SetAttribute<string>("Phase Demolished", phaseDemolished.Name);
                    }




                    Length length;

                    // Four-step chain with the same zero test as in AddFamilyInstance, ending with
                    // GENERIC_LENGTH. Example: an instance whose only length is a generic length
                    // of 3 ft gets 914.4 mm.
                    Parameter param = instance.get_Parameter(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH);
                    if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                    {
                        double val = param.AsDouble();
                        newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                    }
                    else
                    {
                        param = instance.get_Parameter(BuiltInParameter.INSTANCE_LENGTH_PARAM);
                        if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                        {
                            double val = param.AsDouble();
                            newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                        }
                        else
                        {   
                            param = instance.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH);
                            if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                            {
                                double val = param.AsDouble();
                                newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                            }
                            else
                            {
                                param = instance.get_Parameter(BuiltInParameter.GENERIC_LENGTH);
                                if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                                {
                                    double val = param.AsDouble();
                                    newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                                }
                            }
                        }
                    }

                    // Structural column with analytical model attached
                    if (instance.Category != null && instance.Category.Id.Equals(revitDocument.Document.Settings.Categories[BuiltInCategory.OST_StructuralColumns].Id))
                    {
                        param = instance.GetAnalyticalModel()?.get_Parameter(BuiltInParameter.GENERIC_LENGTH);
                        if (param != null)
                        {
                            double val = param.AsDouble();
                            newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                        }
                    }

                    // Import instances have no sub-assembly of their own, so the entity joins the
                    // caller's assembly, if any.
                    if (parentAssembly != null)
                    {
                        parentAssembly.AddEntity(newEntity);
                    }

                    // Add this entity model
                    model.AddEntity(newEntity);
                    processedIDs.Add(instance.UniqueId);
                }
            }
        }

        /// <summary>
        /// Exports a toposurface from the Mesh objects in its geometry. It walks the top-level
        /// geometry objects and stops at the first one that converts to a non-empty mesh, so at
        /// most one entity is made, and solids and other object kinds are passed over. Vertices and
        /// triangle indices are copied as they are, without merging duplicates. No parent assembly
        /// is used. The fixed attributes are set before PopulateRequiredAttributes, which here only
        /// fills what is still missing.
        /// </summary>
        private void AddTopographyEntity(StruWalkerModel model, UIDocument revitDocument, Element element, ref GeometryElement referenceElement, ref HashSet<string> processedIDs)
        {
            // Create new geometry options for this element
            Options opts = mRevitDocument.Application.Application.Create.NewGeometryOptions();
            opts.ComputeReferences = false;
            opts.DetailLevel = ViewDetailLevel.Fine;

            // Stored straight into the ref argument, so the caller's local holds this geometry
            // even when no entity results.
            referenceElement = element.get_Geometry(opts);

            if (referenceElement == null)
            {
                return;
            }

            foreach (GeometryObject geometryObject in referenceElement)
            {
                //Getting the material
                List<Autodesk.Revit.DB.Material> matList = new List<Autodesk.Revit.DB.Material>();
                var matIds = element.GetMaterialIds(true);
                foreach (ElementId id in matIds)
                {
                    Autodesk.Revit.DB.Material material = revitDocument.Document.GetElement(id) as Autodesk.Revit.DB.Material;
                    if (material != null)
                    {
                        matList.Add(material);
                    }
                }
               
                // Returns null for every object that is not a Mesh, or that is an empty one, and
                // the loop then moves on to the next object.
                FacetedSolid solidMesh = CreateMesh(geometryObject, ref referenceElement);

                if (solidMesh != null)
                {
                    // Vertices are used in Revit's foot coordinates, like every other body, and
                    // the model scale converts them.
                    Body body = new Body(model, solidMesh);

                    if (body != null)
                    {
                        // Identity transform: the mesh coordinates are taken as already placed.
                        Entity newEntity = new Entity(model, body, AC.Shared.Geometry.Matrix4.Identity);
                        // Colour comes from the first material through ProcessEntityMaterial. With
                        // no material ids, the Entity default colour stays.
                        if(element.GetMaterialIds(true).Count>=1)
                        {

                            ProcessEntityMaterial(matList[0], newEntity);
                        }
                        

                        newEntity.SetAttribute<string>("UniqueElementID", element.UniqueId);
                        newEntity.SetAttribute<int>("ElementID", element.Id.IntegerValue);
                        newEntity.SetAttribute<string>("FamilyID", ExportUtils.GetExportId(mRevitDocument.Document, element.Id).ToString());

                        Element type = revitDocument.Document.GetElement(element.GetTypeId());
                        if (type != null)
                        {
                            newEntity.SetAttribute<string>("Type", type.Name);
                        }

                        newEntity.SetAttribute<string>("Family", element.Name);

                        if (element.Category != null)
                        {
                            newEntity.SetAttribute<string>("Category", element.Category.Name);
                            newEntity.SetAttribute<string>("Description", string.Format("{0} - {1}", element.Category.Name, element.Name));
                        }
                        else
                        {
                            newEntity.SetAttribute<string>("Category", string.Empty);
                            newEntity.SetAttribute<string>("Description", element.Name);
                        }

                        Level level = revitDocument.Document.GetElement(element.LevelId) as Level;
                        if (level != null)
                        {
                            newEntity.SetAttribute<string>("Level", level.Name);
                        }

                        Phase phaseCreated = revitDocument.Document.GetElement(element.CreatedPhaseId) as Phase;
                        if (phaseCreated != null)
                        {
                            newEntity.SetAttribute<string>("Phase Created", phaseCreated.Name);
                        }

                        Phase phaseDemolished = revitDocument.Document.GetElement(element.DemolishedPhaseId) as Phase;
                        if (phaseDemolished != null)
                        {
                            newEntity.SetAttribute<string>("Phase Demolished", phaseDemolished.Name);
                        }

                        foreach (Parameter param in element.Parameters)
                        {
                            AddParameterValue(param, newEntity, model);
                        }

                        // Called after every other setter, so it adds only the zeros and empty
                        // strings that nothing above supplied. No length fallback runs for
                        // topography.
                        PopulateRequiredAttributes(newEntity);
                        model.AddEntity(newEntity);
                        processedIDs.Add(element.UniqueId);
                    }

                    // Returns after the first converted mesh, whatever objects follow it.
                    return;
                }
            }
        }

        /// <summary>
        /// Exports host objects, extrusions, sweeps, MEP systems, rebar and walls. Unlike the other
        /// exporters, it builds the body through CreateBodyFromGeometry, which works from top-level
        /// Revit solids and meshes. The entity gets a transform whose translation is the element's
        /// location point when it has one. After that come the shared attributes, the four-step
        /// length fallback, the structural-column override and, for walls, a height.
        /// </summary>
        private void AddElementEntity(StruWalkerModel model, UIDocument revitDocument, Element element, ref GeometryElement referenceElement, Assembly parentAssembly, ref HashSet<string> processedIDs)
        {
            // Create new geometry options for this element
            Options opts = mRevitDocument.Application.Application.Create.NewGeometryOptions();
            opts.ComputeReferences = false;
            opts.DetailLevel = ViewDetailLevel.Fine;

            // Retrieve the geometry object from the element
            referenceElement = element.get_Geometry(opts);
            
            // No geometry means no entity and no recorded UniqueId, but referenceElement has
            // already been overwritten with null.
            if (referenceElement == null )
            {
                return;
            }
            
            // Set the transform if this entity is located
            AC.Shared.Geometry.Matrix4 transform = Matrix4.Identity;
            Location location = element.Location;
            if (location is LocationPoint)
            {
                LocationPoint locationPoint = location as LocationPoint;
                if (locationPoint != null)
                {
                    XYZ point = locationPoint.Point;
                    transform.Translation = new AC.Shared.Geometry.Vector3(point.X, point.Y, point.Z);
                }
            }

            //Getting the material
            List<Autodesk.Revit.DB.Material> matList = new List<Autodesk.Revit.DB.Material>();
            // Only ids that resolve to a Material are kept.
            var matIds = element.GetMaterialIds(true);
            foreach (ElementId id in matIds)
            {
                Autodesk.Revit.DB.Material material = revitDocument.Document.GetElement(id) as Autodesk.Revit.DB.Material;
                if (material != null)
                {
                    matList.Add(material);
                }
            }

            // referenceElement serves both as the geometry to convert and as the reference
            // argument. The transform is passed by ref, but CreateBodyFromGeometry leaves it as it
            // is.
            Body body = CreateBodyFromGeometry(model, referenceElement, ref transform, ref referenceElement);


            if (body != null)
            {

                // The transform built above is handed to the entity.
                Entity newEntity = new Entity(model, body, transform);
                if (element.GetMaterialIds(true).Count >= 1)
                {
                    // The first material colours the entity, as in the other exporters.
                    ProcessEntityMaterial(matList[0], newEntity);
                }
                
                // Defaults first, so the length and height checks below see zero unless a copied
                // parameter already set a value.
                PopulateRequiredAttributes(newEntity);
                newEntity.SetAttribute<string>("UniqueElementID", element.UniqueId);
                newEntity.SetAttribute<int>("ElementID", element.Id.IntegerValue);
                newEntity.SetAttribute<string>("FamilyID", ExportUtils.GetExportId(mRevitDocument.Document, element.Id).ToString());

                Element type = revitDocument.Document.GetElement(element.GetTypeId());
                if (type != null)
                {
                    newEntity.SetAttribute<string>("Type", type.Name);
                }

                newEntity.SetAttribute<string>("Family", element.Name);

                if (element.Category != null)
                {
                    newEntity.SetAttribute<string>("Category", element.Category.Name);
                    newEntity.SetAttribute<string>("Description", string.Format("{0} - {1}", element.Category.Name, element.Name));
                }
                else
                {
                    newEntity.SetAttribute<string>("Category", string.Empty);
                    newEntity.SetAttribute<string>("Description", element.Name);
                }

                Level level = revitDocument.Document.GetElement(element.LevelId) as Level;
                if (level != null)
                {
                    newEntity.SetAttribute<string>("Level", level.Name);
                }

                Phase phaseCreated = revitDocument.Document.GetElement(element.CreatedPhaseId) as Phase;
                if (phaseCreated != null)
                {
                    newEntity.SetAttribute<string>("Phase Created", phaseCreated.Name);
                }

                Phase phaseDemolished = revitDocument.Document.GetElement(element.DemolishedPhaseId) as Phase;
                if (phaseDemolished != null)
                {
                    newEntity.SetAttribute<string>("Phase Demolished", phaseDemolished.Name);
                }

                foreach (Parameter parameter in element.Parameters)
                {
                    AddParameterValue(parameter, newEntity, model);
                }

                Length length;

                // Four-step chain as in AddInstanceEntity. Only the first step whose parameter
                // exists and finds length still zero writes a value. Example: a floor with none of
                // these and no 'length' parameter keeps 0 mm.
                Parameter param = element.get_Parameter(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH);
                if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                {
                    double val = param.AsDouble();
                    newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                }
                else
                {
                    param = element.get_Parameter(BuiltInParameter.INSTANCE_LENGTH_PARAM);
                    if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                    {
                        double val = param.AsDouble();
                        newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                    }
                    else
                    {
                        param = element.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH);
                        if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                        {
                            double val = param.AsDouble();
                            newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                        }
                        else
                        {
                            param = element.get_Parameter(BuiltInParameter.GENERIC_LENGTH);
                            if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                            {
                                double val = param.AsDouble();
                                newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                            }
                        }
                    }
                }

                // Structural column with analytical model attached
                if (element.Category != null && element.Category.Id.Equals(revitDocument.Document.Settings.Categories[BuiltInCategory.OST_StructuralColumns].Id))
                {
                    // Structural columns only. When an analytical model with a generic length
                    // exists, it replaces the length without the zero test.
                    param = element.GetAnalyticalModel()?.get_Parameter(BuiltInParameter.GENERIC_LENGTH);
                    if (param != null)
                    {
                        double val = param.AsDouble();
                        newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                    }
                }

                // Walls get their height attribute from the height parameter, converted from feet
                // to millimetres.
                if (element is Wall)
                {
                    Length height;

                    Parameter param1 = element.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM);

                    // Skipped when a copied parameter named 'height' already gave a non-zero
                    // value. Example: an unconnected height of 10 ft gives 3048 mm.
                    if (param1 != null && newEntity.GetAttribute<Length>("height", out height) && height.Millimeters == 0)
                    {
                        double val = param1.AsDouble();
                        newEntity.SetAttribute<Length>("height", (Length)(val * FootToMm));
                    }
                }

                // Elements built here never create assemblies of their own, so they join the
                // caller's assembly, if any.
                if (parentAssembly != null)
                {
                    parentAssembly.AddEntity(newEntity);
                }

                model.AddEntity(newEntity);
                processedIDs.Add(element.UniqueId);
            }
        }

        /// <summary>
        /// Fallback for elements no other branch claims. Only elements whose category is stairs,
        /// stair railing, or the category id -2000175 are exported, through the same mesh-merging
        /// path as family instances. Every other element, and any element with no category, is
        /// dropped without being added to the processed set.
        /// </summary>
        private void AddMiscElementEntity(StruWalkerModel model, UIDocument revitDocument, Element element, ref GeometryElement referenceElement, Assembly parentAssembly, ref HashSet<string> processedIDs)
        {
            if (element.Category != null)
            {
                int catId = element.Category.Id.IntegerValue;
                // Category ids are compared as integers, so the enum values are cast and the third
                // id is written as a literal.
                if (catId == (int)BuiltInCategory.OST_Stairs || catId == (int)BuiltInCategory.OST_StairsRailing || catId == -2000175)
                {
                    // Create new geometry options for this element
                    Options opts = mRevitDocument.Application.Application.Create.NewGeometryOptions();
                    // Same geometry options as the other exporters: fine detail, no references.
                    opts.ComputeReferences = false;
                    opts.DetailLevel = ViewDetailLevel.Fine;

                    // Retrieve the geometry object from the element
                    GeometryElement geometryElement = element.get_Geometry(opts);

                    if (geometryElement != null)
                    {
                        referenceElement = element.get_Geometry(opts);

                        //Find solid from geometry object.
                        GeometryElement geomElement = geometryElement;
                        IEnumerable<Autodesk.Revit.DB.Mesh>  meshes  =RetrieveRevitMeshes(geometryElement, ref geomElement);
                        // Null when no triangles were found, which ends the method without an
                        // entity.
                        FacetedSolid gsolid = CreateSolid(meshes, ref referenceElement);
                        //Getting the materails
                        List<Autodesk.Revit.DB.Material> matList = new List<Autodesk.Revit.DB.Material>();
                        var matIds = element.GetMaterialIds(true);


                        foreach (ElementId id in matIds)
                        {
                            Autodesk.Revit.DB.Material material = revitDocument.Document.GetElement(id) as Autodesk.Revit.DB.Material;
                            if (material != null)
                            {
                                matList.Add(material);
                            }
                        }

                        if (gsolid != null)
                        {
                            // Generate a new body for this object
                            Body body = new Body(model, gsolid);
                            Entity newEntity = null;
                            // The first resolved material gives the colour. Otherwise the Entity
                            // default is used.
                            if (matList.Count > 0)
                            {
                                Autodesk.Revit.DB.Material entityMat = matList.First();
                                if(entityMat!=null)
                                {
                                newEntity = new Entity(model, body, AC.Shared.Geometry.Matrix4.Identity
                                , Color.FromArgb(entityMat.Color.Red, entityMat.Color.Green, entityMat.Color.Blue));
                                }
                                
                            }
                            else
                            {
                                newEntity = new Entity(model, body, AC.Shared.Geometry.Matrix4.Identity);
                            }


                            PopulateRequiredAttributes(newEntity);
                            newEntity.SetAttribute<string>("UniqueElementID", element.UniqueId);
                            newEntity.SetAttribute<int>("ElementID", element.Id.IntegerValue);
                            newEntity.SetAttribute<string>("FamilyID", ExportUtils.GetExportId(mRevitDocument.Document, element.Id).ToString());

                            Element type = revitDocument.Document.GetElement(element.GetTypeId());
                            if (type != null)
                            {
                                newEntity.SetAttribute<string>("Type", type.Name);
                            }

                            newEntity.SetAttribute<string>("Family", element.Name);

                            if (element.Category != null)
                            {
                                newEntity.SetAttribute<string>("Category", element.Category.Name);
                                newEntity.SetAttribute<string>("Description", string.Format("{0} - {1}", element.Category.Name, element.Name));
                            }
                            else
                            {
                                newEntity.SetAttribute<string>("Category", string.Empty);
                                newEntity.SetAttribute<string>("Description", element.Name);
                            }

                            Level level = revitDocument.Document.GetElement(element.LevelId) as Level;
                            if (level != null)
                            {
                                newEntity.SetAttribute<string>("Level", level.Name);
                            }

                            Phase phaseCreated = revitDocument.Document.GetElement(element.CreatedPhaseId) as Phase;
                            if (phaseCreated != null)
                            {
                                newEntity.SetAttribute<string>("Phase Created", phaseCreated.Name);
                            }

                            Phase phaseDemolished = revitDocument.Document.GetElement(element.DemolishedPhaseId) as Phase;
                            if (phaseDemolished != null)
                            {
                                newEntity.SetAttribute<string>("Phase Demolished", phaseDemolished.Name);
                            }

                            foreach (Parameter parameter in element.Parameters)
                            {
                                AddParameterValue(parameter, newEntity, model);
                            }

                            Length length;

                            // Same four-step length chain, with the same zero test, as the other
                            // exporters.
                            Parameter param = element.get_Parameter(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH);
                            if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                            {
                                double val = param.AsDouble();
                                newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                            }
                            else
                            {
                                param = element.get_Parameter(BuiltInParameter.INSTANCE_LENGTH_PARAM);
                                if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                                {
                                    double val = param.AsDouble();
                                    newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                                }
                                else
                                {
                                    param = element.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH);
                                    if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                                    {
                                        double val = param.AsDouble();
                                        newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                                    }
                                    else
                                    {
                                        param = element.get_Parameter(BuiltInParameter.GENERIC_LENGTH);
                                        if (param != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                                        {
                                            double val = param.AsDouble();
                                            newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                                        }
                                    }
                                }
                            }

                            // Structural column with analytical model attached
                            if (element.Category != null && element.Category.Id.Equals(revitDocument.Document.Settings.Categories[BuiltInCategory.OST_StructuralColumns].Id))
                            {
                                param = element.GetAnalyticalModel()?.get_Parameter(BuiltInParameter.GENERIC_LENGTH);
                                if (param != null)
                                {
                                    double val = param.AsDouble();
                                    newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                                }
                            }

                            if (parentAssembly != null)
                            {
                                parentAssembly.AddEntity(newEntity);
                            }

                            model.AddEntity(newEntity);
                            processedIDs.Add(element.UniqueId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With singleItem true, merges the meshes of every mullion and panel in the wall's curtain
        /// grid into one faceted solid. It exports that solid as a single entity with the wall's
        /// identity, the colour of the wall's first material, and length and height attributes.
        /// Each mullion and panel is marked processed as soon as its meshes are read, so none is
        /// exported again on its own, even when the merged solid fails.
        /// </summary>
        private void AddCurtainWallAssembly(StruWalkerModel model, UIDocument revitDocument, Wall wall, ref GeometryElement referenceElement, bool singleItem, Assembly parentAssembly, ref HashSet<string> processedIDs)
        {
            // Non-null here, since ProcessElement sends only walls with a CurtainGrid.
            CurtainGrid grid = wall.CurtainGrid;

            if (singleItem)
            {
                // Create new geometry options for this element
                Options opts = mRevitDocument.Application.Application.Create.NewGeometryOptions();
                opts.ComputeReferences = false;
                opts.DetailLevel = ViewDetailLevel.Fine;

                // Get all the curtain wall sub objects into a single entity
                // In Revit they are seperated into Panels and Mullions
                IEnumerable<Autodesk.Revit.DB.Mesh> meshes = null;
                GeometryElement geometryElement = null;

                //Getting the material
                List<Autodesk.Revit.DB.Material> matList = new List<Autodesk.Revit.DB.Material>();
                // Colour comes from the wall's materials, not from those of the panels or
                // mullions.
                var matIds = wall.GetMaterialIds(true);


                foreach (ElementId id in matIds)
                {
                    Autodesk.Revit.DB.Material material = revitDocument.Document.GetElement(id) as Autodesk.Revit.DB.Material;
                    if (material != null)
                    {
                        matList.Add(material);
                    }
                }

                // Mullions first, then panels. The first mesh list seeds meshes and later ones are
                // chained with Concat, which is lazy, so the Revit meshes are read only when
                // CreateSolid enumerates them.
                foreach (ElementId id in grid.GetMullionIds())
                {
                    Mullion mullion = revitDocument.Document.GetElement(id) as Mullion;
                    if (mullion != null)
                    {
                        geometryElement = mullion.get_Geometry(opts);
                        // Overwritten for every part, so referenceElement ends up holding the
                        // geometry of the last mullion or panel read.
                        referenceElement = mullion.get_Geometry(opts);

                        GeometryElement geomElement = geometryElement;
                        if (meshes == null)
                        {
                            meshes = RetrieveRevitMeshes(geometryElement, ref geomElement);
                        }
                        else
                        {
                            IEnumerable<Autodesk.Revit.DB.Mesh> meshSet = RetrieveRevitMeshes(geometryElement, ref geomElement);
                            if (meshSet != null)
                            {
                                meshes = meshes.Concat<Mesh>(meshSet);
                            }
                        }
                        // Recorded even if the merged solid is never built, so mullions are never
                        // exported one by one.
                        processedIDs.Add(mullion.UniqueId);
                    }
                }

                foreach (ElementId id in grid.GetPanelIds())
                {
                    Panel panel = revitDocument.Document.GetElement(id) as Panel;
                    if (panel != null)
                    {
                        geometryElement = panel.get_Geometry(opts);
                        referenceElement = panel.get_Geometry(opts);

                        GeometryElement geomElement = geometryElement;
                        if (meshes == null)
                        {
                            meshes = RetrieveRevitMeshes(geometryElement, ref geomElement);
                        }
                        else
                        {
                            IEnumerable<Autodesk.Revit.DB.Mesh> meshSet = RetrieveRevitMeshes(geometryElement, ref geomElement);
                            if (meshSet != null)
                            {
                                meshes = meshes.Concat<Mesh>(meshSet);
                            }
                        }

                        // Panels are recorded in the same way, so a curtain panel reached later as
                        // a family instance is skipped.
                        processedIDs.Add(panel.UniqueId);
                    }
                }

                FacetedSolid gsolid = null;
                // meshes stays null when no mullion or panel resolves, and then no entity is made.
                if (meshes != null)
                {
                    gsolid = CreateSolid(meshes, ref referenceElement);
                }

                // Generate a new body for this object
                if (gsolid != null)
                {
                    // One body for the whole curtain wall, in Revit's foot coordinates.
                    Body body = new Body(model, gsolid);
                    Entity newEntity = null;

                    if (matList.Count > 0)
                    {
                        Autodesk.Revit.DB.Material entityMat = matList.First();
                        if (entityMat != null)
                        {
                            newEntity = new Entity(model, body, AC.Shared.Geometry.Matrix4.Identity
                            , System.Drawing.Color.FromArgb(entityMat.Color.Red, entityMat.Color.Green, entityMat.Color.Blue));
                        }
                    }
                    else
                    {
                        newEntity = new Entity(model, body, AC.Shared.Geometry.Matrix4.Identity);
                    }                    

                    // Defaults first, so the length and height fallbacks below start from zero.
                    PopulateRequiredAttributes(newEntity);
                    newEntity.SetAttribute<string>("UniqueElementID", wall.UniqueId);
                    newEntity.SetAttribute<int>("ElementID", wall.Id.IntegerValue);
                    newEntity.SetAttribute<string>("FamilyID", ExportUtils.GetExportId(mRevitDocument.Document, wall.Id).ToString());

                    Element type = revitDocument.Document.GetElement(wall.GetTypeId());
                    if (type != null)
                    {
                        newEntity.SetAttribute<string>("Type", type.Name);
                    }

                    // Family takes the wall's own name, and Type the name of its wall type.
                    newEntity.SetAttribute<string>("Family", wall.Name);

                    if (wall.Category != null)
                    {
                        newEntity.SetAttribute<string>("Category", wall.Category.Name);
                        newEntity.SetAttribute<string>("Description", string.Format("{0} - {1}", wall.Category.Name, wall.Name));
                    }
                    else
                    {
                        newEntity.SetAttribute<string>("Category", string.Empty);
                        newEntity.SetAttribute<string>("Description", wall.Name);
                    }

                    Level level = revitDocument.Document.GetElement(wall.LevelId) as Level;
                    if (level != null)
                    {
                        newEntity.SetAttribute<string>("Level", level.Name);
                    }

                    Phase phaseCreated = revitDocument.Document.GetElement(wall.CreatedPhaseId) as Phase;
                    if (phaseCreated != null)
                    {
                        newEntity.SetAttribute<string>("Phase Created", phaseCreated.Name);
                    }

                    Phase phaseDemolished = revitDocument.Document.GetElement(wall.DemolishedPhaseId) as Phase;
                    if (phaseDemolished != null)
                    {
                        newEntity.SetAttribute<string>("Phase Demolished", phaseDemolished.Name);
                    }

                    foreach (Parameter param in wall.Parameters)
                    {
                        AddParameterValue(param, newEntity, model);
                    }

                    Length length;

                    // Same four-step length chain. If a copied parameter already set a non-zero
                    // length, none of these steps change it. Example: a curve length of 20 ft
                    // alone gives 6096 mm.
                    Parameter p = wall.get_Parameter(BuiltInParameter.STRUCTURAL_FRAME_CUT_LENGTH);
                    if (p != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                    {
                        double val = p.AsDouble();
                        newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                    }
                    else
                    {
                        p = wall.get_Parameter(BuiltInParameter.INSTANCE_LENGTH_PARAM);
                        if (p != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                        {
                            double val = p.AsDouble();
                            newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                        }
                        else
                        {
                            p = wall.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH);
                            if (p != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                            {
                                double val = p.AsDouble();
                                newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                            }
                            else
                            {
                                p = wall.get_Parameter(BuiltInParameter.GENERIC_LENGTH);
                                if (p != null && newEntity.GetAttribute<Length>("length", out length) && length.Millimeters == 0)
                                {
                                    double val = p.AsDouble();
                                    newEntity.SetAttribute<Length>("length", (Length)(val * FootToMm));
                                }
                            }
                        }
                    }


                    Length height;

                    Parameter param1 = wall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM);

                    // Fills height from the wall's user height only while it is still zero, as for
                    // plain walls in AddElementEntity.
                    if (param1 != null && newEntity.GetAttribute<Length>("height", out height) && height.Millimeters == 0)
                    {
                        double val = param1.AsDouble();
                        newEntity.SetAttribute<Length>("height", (Length)(val * FootToMm));
                    }

                    if (parentAssembly != null)
                    {
                        parentAssembly.AddEntity(newEntity);
                    }

                    model.AddEntity(newEntity);
                    processedIDs.Add(wall.UniqueId);
                }
            }
            else
            {
                Assembly gridAssembly = new Assembly(model);
                foreach (ElementId id in grid.GetMullionIds())
                {
                    Mullion mullion = revitDocument.Document.GetElement(id) as Mullion;
                }

                foreach (ElementId id in grid.GetPanelIds())
                {
                    Panel panel = revitDocument.Document.GetElement(id) as Panel;
                }
            }
        }

        /// <summary>
        /// Sets the display colour from the material's red, green and blue with full opacity. A
        /// null material leaves the colour as it was.
        /// </summary>
        private void ProcessEntityMaterial(Autodesk.Revit.DB.Material material, Entity entity)
        {
            if (material != null)
            {
                entity.DisplayColor = System.Drawing.Color.FromArgb(material.Color.Red, material.Color.Green, material.Color.Blue);
            }
        }

        /// <summary>
        /// Flattens a geometry element into a list of Revit meshes. Meshes are taken as they are,
        /// each face of a non-empty solid is triangulated into its own mesh, and geometry instances
        /// are expanded recursively. Curves, points and other objects are ignored. It returns an
        /// empty list, never null, when nothing is found. referenceElement is neither read nor
        /// changed here.
        /// </summary>
        private IEnumerable<Autodesk.Revit.DB.Mesh> RetrieveRevitMeshes(GeometryElement geometryElement, ref GeometryElement referenceElement)
        {
            List<Autodesk.Revit.DB.Mesh> retValue = new List<Autodesk.Revit.DB.Mesh>();

            foreach (GeometryObject obj in geometryElement)
            {
                if (obj is Autodesk.Revit.DB.Mesh)
                {
                    retValue.Add(obj as Autodesk.Revit.DB.Mesh);
                }
                else if (obj is Solid)
                {
                    Solid s = obj as Solid;
                    // Solids with no faces, which Revit often returns alongside real geometry, add
                    // nothing.
                    if (s != null && s.Faces.Size != 0)
                    {
                        foreach (Face f in s.Faces)
                        {
                            // One mesh per face, so vertices on a shared edge appear once in each
                            // face's mesh. CreateSolid merges them later.
                            retValue.Add(f.Triangulate());
                        }
                    }
                }
                else if (obj is GeometryInstance)
                {
                    GeometryInstance gi = obj as GeometryInstance;
                    if (gi != null)
                    {
                        // GetInstanceGeometry gives the instance's geometry with its transform
                        // applied, so the meshes collected from it are in the same coordinates as
                        // the rest.
                        GeometryElement ge = gi.GetInstanceGeometry();

                        IEnumerable<Autodesk.Revit.DB.Mesh> meshes = RetrieveRevitMeshes(gi.GetInstanceGeometry(),ref ge);
                        foreach (Mesh m in meshes)
                        {
                            retValue.Add(m);
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Gathers the meshes of an instance's unprocessed sub-components, recursing into nested
        /// family instances, and marks each visited sub-component as processed. Results are chained
        /// lazily with Concat. It returns null, not an empty sequence, when there are no
        /// sub-components or all were already processed, so callers must test for null.
        /// </summary>
        private IEnumerable<Autodesk.Revit.DB.Mesh> RetrieveChildMeshes(UIDocument revitDocument, FamilyInstance instance, ref GeometryElement referenceElement, Options options, ref HashSet<string> processedIDs)
        {
            IEnumerable<Autodesk.Revit.DB.Mesh> meshes = null;

            // Get the nested sub elements
            ICollection<ElementId> subElementIds = instance.GetSubComponentIds();
            if (subElementIds.Count > 0)
            {
                foreach (ElementId subId in subElementIds)
                {
                    Element subElement = revitDocument.Document.GetElement(subId);
                    // Already processed sub-components contribute no meshes and are not descended
                    // into.
                    if (!processedIDs.Contains(subElement.UniqueId))
                    {                        
                        // Family instances contribute their own meshes and then those of their own
                        // sub-components. Other elements contribute only their own meshes.
                        if (subElement is FamilyInstance)
                        {
                            GeometryElement geometryElement = subElement.get_Geometry(options);
                            GeometryElement geomElement = subElement.get_Geometry(options);
                            IEnumerable<Autodesk.Revit.DB.Mesh> childMeshes = RetrieveRevitMeshes(geometryElement, ref geomElement);
                            if (childMeshes != null)
                            {
                                // Concat is lazy, so nothing is meshed until the combined sequence
                                // is enumerated.
                                meshes = meshes != null ? meshes.Concat<Mesh>(childMeshes) : childMeshes;
                            }

                            IEnumerable<Autodesk.Revit.DB.Mesh> subMeshes = RetrieveChildMeshes(revitDocument, subElement as FamilyInstance, ref geomElement, options, ref processedIDs);
                            if (subMeshes != null)
                            {
                                meshes = meshes != null ? meshes.Concat<Mesh>(subMeshes) : subMeshes;
                            }

                            // Recorded after the recursion, so a sub-component's own children are
                            // marked before it is.
                            processedIDs.Add(subElement.UniqueId);
                        }
                        else
                        {
                            GeometryElement geometryElement = subElement.get_Geometry(options);
                            GeometryElement geomElement = subElement.get_Geometry(options);
                            IEnumerable<Autodesk.Revit.DB.Mesh> childMeshes = RetrieveRevitMeshes(geometryElement,ref geomElement);
                            if (childMeshes != null)
                            {
                                meshes = meshes != null ? meshes.Concat<Mesh>(childMeshes) : childMeshes;
                            }

                            processedIDs.Add(subElement.UniqueId);
                        }
                    }
                }
            }
            return meshes;
        }

        /// <summary>
        /// Merges a set of triangle meshes into one indexed faceted solid. Vertices are first
        /// deduplicated across all meshes with RevitXYZEqualityComparer and numbered in order of
        /// first appearance. Then each triangle is rewritten as three indices into that numbering.
        /// Null meshes are skipped in both passes. It returns null when there are no vertices or no
        /// triangles. The input is enumerated twice, so a lazily concatenated sequence runs its
        /// sources twice.
        /// </summary>
        private AC.Shared.Geometry.SolidModel.FacetedSolid CreateSolid(IEnumerable<Autodesk.Revit.DB.Mesh> meshes, ref GeometryElement referenceElement)
        {
            AC.Shared.Geometry.SolidModel.FacetedSolid definedSolid = null;
            var vertices = new List<Vector3>();
            var faces = new List<List<int>>();
            var i = 0;

            Dictionary<XYZ, int> distinctVertices = new Dictionary<XYZ, int>(new RevitXYZEqualityComparer());
           
            // Distinct uses the same comparer as the dictionary, so every key added below is new
            // and Add does not throw.
            IEnumerable<XYZ> oldVertices = meshes.Where(mesh => mesh != null).SelectMany(mesh => mesh.Vertices).Distinct(new RevitXYZEqualityComparer());

            foreach (XYZ xyz in oldVertices)
            {
                // i becomes the vertex's index in the faces. Example: vertices a, b, c, d seen in
                // that order get 0, 1, 2, 3.
                distinctVertices.Add(xyz, i);
                i++;
            }

            foreach (Autodesk.Revit.DB.Mesh mesh in meshes)
            {
                if (mesh != null)
                {
                    // Each triangle maps its three mesh-local vertex indices through the mesh's
                    // vertex list to the shared numbering.
                    for (int j = 0; j < mesh.NumTriangles; j++)
                    {
                        var face = new List<int>();
                        var triangle = mesh.get_Triangle(j);

                        // Example: two triangles sharing an edge, (a, b, c) and (b, d, c), give
                        // faces [0, 1, 2] and [1, 3, 2] over four vertices instead of six.
                        face.Add(distinctVertices[mesh.Vertices[(int)triangle.get_Index(0)]]);
                        face.Add(distinctVertices[mesh.Vertices[(int)triangle.get_Index(1)]]);
                        face.Add(distinctVertices[mesh.Vertices[(int)triangle.get_Index(2)]]);
                        faces.Add(face);
                    }
                }
            }

            // Each stored index must equal the vertex's position in this list. The code takes the
            // key enumeration order to be the insertion order, since no entry is ever removed.
            foreach (XYZ xyz in distinctVertices.Keys)
            {
                vertices.Add(new Vector3(xyz.X, xyz.Y, xyz.Z));
            }

            // A solid is built only when both lists are non-empty. Otherwise callers get null and
            // make no entity.
            if (vertices.Count > 0 && faces.Count > 0)
            {
                definedSolid = new AC.Shared.Geometry.SolidModel.FacetedSolid(vertices, faces);
            }

            return definedSolid;
        }

        /// <summary>
        /// Triangulates every face of a Revit solid and builds an indexed faceted solid from the
        /// triangles, merging vertices shared between faces. The result is written to solid only
        /// when at least one vertex and one triangle were produced. For a non-Solid object, a solid
        /// without faces, or one with no triangles, the caller's existing value is kept. The Revit
        /// solid is disposed when the using block ends.
        /// </summary>
        private void CreateSolid(ref AC.Shared.Geometry.SolidModel.FacetedSolid solid, GeometryObject geometryObject, ref GeometryElement referenceElement)
        {
            using (Solid solidObject = geometryObject as Solid)
            {
                if (solidObject == null)
                {
                    return;
                }

                FaceArray faceArray = solidObject.Faces;
                // A faceless solid returns before any lists are built, leaving solid unchanged.
                if (faceArray.Size == 0)
                {
                    return;
                }

                // Create the list of vertices and faces for this solid
                List<Vector3> vertices = new List<Vector3>();
                List<List<int>> faces = new List<List<int>>();

                // To make sure we have no duplicate vertices, keep an index  of the last count and only add unique vertices (and keep the list to a lookup)
                int vertexIndex = 0;
                Dictionary<XYZ, int> vertexDict = new Dictionary<XYZ, int>(new RevitXYZEqualityComparer());

                // Loop through all of the triangles in this solid and create the vertices and faces
                foreach (Face faceObject in faceArray)
                {
                    if (faceObject == null)
                    {
                        continue;
                    }

                    // Each face's mesh is disposed once its vertices and triangles have been
                    // copied.
                    using (Mesh meshObject = faceObject.Triangulate())
                    {
                        if (meshObject == null)
                        {
                            continue;
                        }

                        // Add the vertices to the set
                        foreach (XYZ vertex in meshObject.Vertices)
                        {
                            // Ignore points that already exist
                            if (!vertexDict.ContainsKey(vertex))
                            {
                                vertexDict.Add(vertex, vertexIndex);
                                vertexIndex++;
                            }
                        }

                        for (int i = 0; i < meshObject.NumTriangles; i++)
                        {
                            List<int> face = new List<int>();
                            MeshTriangle triangle = meshObject.get_Triangle(i);

                            // Indices go through vertexDict, so a vertex on the boundary between
                            // two faces gets the same number in both. Example: a cube's corner
                            // shared by three faces becomes one vertex.
                            face.Add(vertexDict[meshObject.Vertices[(int)triangle.get_Index(0)]]);
                            face.Add(vertexDict[meshObject.Vertices[(int)triangle.get_Index(1)]]);
                            face.Add(vertexDict[meshObject.Vertices[(int)triangle.get_Index(2)]]);

                            faces.Add(face);
                        }
                    }
                }

                // Convert all the points to vectors
                foreach (XYZ point in vertexDict.Keys)
                {
                    vertices.Add(new Vector3(point.X, point.Y, point.Z));
                }

                // Return if we didn't get any triangles/vertices
                if (vertices.Count > 0 && faces.Count > 0)
                {
                    AC.Shared.Geometry.SolidModel.FacetedSolid definedSolid = new AC.Shared.Geometry.SolidModel.FacetedSolid(vertices, faces);
                    solid = definedSolid;
                }
            }
        }

        /// <summary>
        /// Rebuilds a Revit solid as a boundary representation. Each Revit face becomes one face,
        /// each edge loop one loop, and each segment of an edge's tessellation along that face one
        /// coedge. Vertices are shared through a position map, and edges through a dictionary keyed
        /// by the segment's end points in both orders, so two faces running over the same segment
        /// share one edge. The result is a BrepSolid holding one lump with one shell. It replaces
        /// solid whenever the object is a Revit Solid.
        /// </summary>
        private void CreateSolid(ref AC.Shared.Geometry.SolidModel.ISolid solid, GeometryObject geometryObject, ref GeometryElement referenceElement)
        {
            Solid solidObject = geometryObject as Solid;
            if (solidObject == null)
            {
                return;
            }

            List<AC.Shared.Geometry.SolidModel.Face> faces = new List<AC.Shared.Geometry.SolidModel.Face>();
            List<AC.Shared.Geometry.SolidModel.Loop> loops = new List<AC.Shared.Geometry.SolidModel.Loop>();
            Dictionary<XYZ, AC.Shared.Geometry.SolidModel.Vertex> vertices = new Dictionary<XYZ, AC.Shared.Geometry.SolidModel.Vertex>(new RevitXYZEqualityComparer());
            Dictionary<string, AC.Shared.Geometry.SolidModel.Edge> edges = new Dictionary<string, AC.Shared.Geometry.SolidModel.Edge>();

            #region Faces
            FaceArrayIterator faceIterator = solidObject.Faces.ForwardIterator();
            while (faceIterator.MoveNext())
            {
                // The iterator yields objects, so each is cast and null results are skipped.
                Face face = faceIterator.Current as Face;

                if (face == null)
                {
                    continue;
                }

                // loops is reused for every face. ToArray hands the Face constructor a copy before
                // the next Clear.
                loops.Clear();

                #region Loops
                // Edge loops are read with ReverseIterator, so they reach the face in the reverse
                // of their order in EdgeLoops.
                EdgeArrayArrayIterator edgeArrays = face.EdgeLoops.ReverseIterator();
                while (edgeArrays.MoveNext())
                {
                    // Each loop collects its own coedges, and the list is turned into a Loop once
                    // all edges of the array are done.
                    EdgeArray edgeArray = edgeArrays.Current as EdgeArray;

                    if (edgeArray == null)
                    {
                        continue;
                    }

                    AC.Shared.Geometry.SolidModel.Loop loop = null;
                    List<AC.Shared.Geometry.SolidModel.Coedge> coedges = new List<AC.Shared.Geometry.SolidModel.Coedge>();

                    EdgeArrayIterator edgeIterator = edgeArray.ForwardIterator();
                    while (edgeIterator.MoveNext())
                    {
                        Autodesk.Revit.DB.Edge edge = edgeIterator.Current as Autodesk.Revit.DB.Edge;

                        if (edge == null)
                        {
                            continue;
                        }

                        // Our new CAD model uses the naked edges for the tessellation, and our brep model is coincident 
                        // with the tessellations. When the revit data is wrong, and the tessellation doesn't match our brep then
                        // things break. So we pull the tessellations from the Revit Model as these are valid.
                        System.Collections.Generic.IList<XYZ> points = edge.AsCurveFollowingFace(face).Tessellate();

                        #region Coedges
                        // Each pair of consecutive tessellation points becomes one segment, so n
                        // points give n - 1 coedges. A straight edge tessellated to its two end
                        // points gives one.
                        for (int i = 1; i < points.Count; i++)
                        {
                            bool reverseEdge = false;
                            // ConvertVertex returns the existing vertex for an equal point, so
                            // segments meeting at a point share one vertex object.
                            AC.Shared.Geometry.SolidModel.Vertex startVertex = ConvertVertex(points[i - 1], vertices);
                            AC.Shared.Geometry.SolidModel.Vertex endVertex = i == points.Count ? ConvertVertex(points[0], vertices) : ConvertVertex(points[i], vertices);

                            #region Edges
                            // Edge keys are built from the positions' ToString output, so two
                            // segments whose end points print the same share a key.
                            string newEdgeHash = string.Format("{0}-{1}", startVertex.Position.ToString(), endVertex.Position.ToString());
                            string reverseEdgeHash = string.Format("{0}-{1}", endVertex.Position.ToString(), startVertex.Position.ToString());

                            AC.Shared.Geometry.SolidModel.Edge geomEdge = null;
                            // Both orientations of a new segment point at the same edge, so a
                            // later segment over the same two vertices finds it whichever way it
                            // runs.
                            if (edges.ContainsKey(newEdgeHash))
                            {
                                geomEdge = edges[newEdgeHash];
                            }
                            else if (edges.ContainsKey(reverseEdgeHash))
                            {
                                geomEdge = edges[reverseEdgeHash];
                                reverseEdge = true;
                            }
                            else
                            {
                                geomEdge = new AC.Shared.Geometry.SolidModel.Edge(startVertex, endVertex);
                                edges.Add(newEdgeHash, geomEdge);
                                edges.Add(reverseEdgeHash, geomEdge);
                            }
                            #endregion //Edges

                            AC.Shared.Geometry.SolidModel.Coedge coedge = null;
                            // A coedge is Forward when the edge has no coedge yet or was found
                            // under its reverse key, and Reverse otherwise. If the matching
                            // ForwardCoedge or ReversedCoedge is already non-null, both keys are
                            // removed and a fresh edge from startVertex to endVertex takes their
                            // place before the coedge is made.
                            if ((geomEdge.ForwardCoedge == null && geomEdge.ReversedCoedge == null) || reverseEdge)
                            {
                                if (geomEdge.ForwardCoedge == null)
                                {
                                    coedge = new AC.Shared.Geometry.SolidModel.Coedge(loop, geomEdge, AC.Shared.Geometry.SolidModel.Coedge.Direction.Forward);
                                }
                                else
                                {
                                    // The edge is the wrong order, so remove both hashes and create it the correct order
                                    edges.Remove(newEdgeHash);
                                    edges.Remove(reverseEdgeHash);
                                    geomEdge = new AC.Shared.Geometry.SolidModel.Edge(startVertex, endVertex);
                                    edges.Add(newEdgeHash, geomEdge);
                                    edges.Add(reverseEdgeHash, geomEdge);
                                    coedge = new AC.Shared.Geometry.SolidModel.Coedge(loop, geomEdge, AC.Shared.Geometry.SolidModel.Coedge.Direction.Forward);
                                }
                            }
                            else
                            {
                                if (geomEdge.ReversedCoedge == null)
                                {
                                    coedge = new AC.Shared.Geometry.SolidModel.Coedge(loop, geomEdge, AC.Shared.Geometry.SolidModel.Coedge.Direction.Reverse);
                                }
                                else
                                {
                                    // The edge is the wrong order, so remove both hashes and create it the correct order
                                    edges.Remove(newEdgeHash);
                                    edges.Remove(reverseEdgeHash);
                                    geomEdge = new AC.Shared.Geometry.SolidModel.Edge(startVertex, endVertex);
                                    edges.Add(newEdgeHash, geomEdge);
                                    edges.Add(reverseEdgeHash, geomEdge);
                                    coedge = new AC.Shared.Geometry.SolidModel.Coedge(loop, geomEdge, AC.Shared.Geometry.SolidModel.Coedge.Direction.Reverse);
                                }
                            }

                            coedges.Add(coedge);
                        }
                        #endregion //Coedges
                    }

                    // Every edge array yields a loop, even one whose edges all failed the cast and
                    // so has no coedges.
                    loop = new AC.Shared.Geometry.SolidModel.Loop(coedges.ToArray());
                    loops.Add(loop);
                }
                #endregion //Loops

                AC.Shared.Geometry.SolidModel.Surface surface = null;
                // Every face, curved or flat, gets a plane here. It passes through the first start
                // vertex of the first loop, with the normal from CalculateNormal over that loop's
                // start vertices, negated. A face with no loops gets a null surface.
                if (loops.Count > 0)
                {
                    List<AC.Shared.Geometry.Vector3> vectors = new List<AC.Shared.Geometry.Vector3>();
                    foreach (AC.Shared.Geometry.SolidModel.Coedge coedge in loops[0].CoedgeList)
                    {
                        // Start vertices alone are enough, since each coedge's end is the next
                        // one's start along the loop.
                        vectors.Add(coedge.StartVertex.Position);
                    }

                    AC.Shared.Geometry.Vector3 normal = AC.Shared.Geometry.Functions.CalculateNormal(vectors);
                    surface = new AC.Shared.Geometry.SolidModel.Plane(vectors[0], -normal);
                }

                AC.Shared.Geometry.SolidModel.Face newFace = new AC.Shared.Geometry.SolidModel.Face(surface, loops.ToArray());
                faces.Add(newFace);
            }
            #endregion //Faces

            #region Create the geometry
            // All faces go into a single shell and a single lump, so disjoint pieces of one Revit
            // solid end up in the same shell.
            AC.Shared.Geometry.SolidModel.Shell solidShell = new AC.Shared.Geometry.SolidModel.Shell(faces.ToArray());
            AC.Shared.Geometry.SolidModel.Lump lump = new AC.Shared.Geometry.SolidModel.Lump(new AC.Shared.Geometry.SolidModel.Shell[] { solidShell });
            solid = new AC.Shared.Geometry.SolidModel.BrepSolid(lump);
            #endregion //Create the geometry
        }

        /// <summary>
        /// Returns the vertex already made for an equal point, as judged by the map's
        /// RevitXYZEqualityComparer. Otherwise it makes one from RevitHelpers.ToVector3 and
        /// remembers it, so every loop that meets at a point shares one vertex object.
        /// </summary>
        private AC.Shared.Geometry.SolidModel.Vertex ConvertVertex(XYZ point, Dictionary<XYZ, AC.Shared.Geometry.SolidModel.Vertex> vertexMap)
        {
            if (vertexMap.ContainsKey(point))
                return vertexMap[point];
            else
            {
                AC.Shared.Geometry.SolidModel.Vertex vertex = new AC.Shared.Geometry.SolidModel.Vertex(RevitHelpers.ToVector3(point));
                vertexMap.Add(point, vertex);
                return vertex;
            }
        }

        /// <summary>
        /// Converts one Revit mesh directly into a faceted solid. Vertices are copied in order and
        /// triangle indices are used unchanged, with no merging of equal points. It returns null
        /// for anything that is not a Mesh, or that has no vertices or no triangles. Example: a
        /// mesh of 4 vertices and 2 triangles gives 4 vectors and 2 three-index faces.
        /// </summary>
        private AC.Shared.Geometry.SolidModel.FacetedSolid CreateMesh(GeometryObject geometryObject, ref GeometryElement referenceElement)
        {
            Autodesk.Revit.DB.Mesh meshObject = geometryObject as Autodesk.Revit.DB.Mesh;
            if (meshObject == null)
            {
                return null;
            }

            // Create the list of vertices and faces for this solid
            List<AC.Shared.Geometry.Vector3> vertices = new List<AC.Shared.Geometry.Vector3>();
            List<List<int>> faces = new List<List<int>>();
            List<AC.Shared.Geometry.Vector3> normals = new List<AC.Shared.Geometry.Vector3>();

            // Vertex order is kept, so the mesh's own triangle indices stay valid against this
            // list.
            foreach (XYZ point in meshObject.Vertices)
            {
                vertices.Add(new AC.Shared.Geometry.Vector3(point.X, point.Y, point.Z));
            }

            for (int i = 0; i < meshObject.NumTriangles; i++)
            {
                List<int> faceIndexes = new List<int>();

                MeshTriangle triangle = meshObject.get_Triangle(i);
                // The unsigned indices are cast to int, matching the face format CreateSolid
                // builds.
                faceIndexes.Add((int)triangle.get_Index(0));
                faceIndexes.Add((int)triangle.get_Index(1));
                faceIndexes.Add((int)triangle.get_Index(2));

                faces.Add(faceIndexes);
            }

            // Return if we didn't get any triangles/vertices
            if (vertices.Count > 0 && faces.Count > 0)
            {
                return new AC.Shared.Geometry.SolidModel.FacetedSolid(vertices, faces);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a body from the top-level objects of a GeometryElement. Objects are chosen by
        /// runtime type name. 'Solid' goes through the faceted CreateSolid overload, which writes
        /// gsolid only when it finds triangles. 'Mesh' goes through CreateMesh, which replaces
        /// gsolid even with null. Each match replaces what was there, so the body holds the last
        /// object converted, not a union. Geometry instances and other kinds are ignored. It
        /// returns null when nothing converted or the input is not a GeometryElement, and it leaves
        /// transform unchanged.
        /// </summary>
        private AC.Applications.StruWalker.Controls.Body CreateBodyFromGeometry(StruWalkerModel model, GeometryObject geometryObject, ref AC.Shared.Geometry.Matrix4 transform, ref GeometryElement referenceElement)
        {
            GeometryElement geometryElement = geometryObject as GeometryElement;
            if (geometryElement == null)
            {
                return null;
            }

            AC.Shared.Geometry.SolidModel.FacetedSolid gsolid = null;

            // Iterate through the geometry and find all the triangles and vertices, building the solid geometry
            foreach (GeometryObject obj in geometryElement)
            {
                // Matches the exact runtime type name, so only objects whose class is named Solid
                // or Mesh are converted.
                switch (obj.GetType().Name)
                {
                    case "Solid":
                        // A ref argument must match the parameter type exactly, so passing the
                        // FacetedSolid local selects the faceted overload, not the B-rep one.
                        CreateSolid(ref gsolid, obj, ref referenceElement);
                        break;
                    case "Mesh":
                        gsolid = CreateMesh(obj, ref referenceElement);
                        break;
                }
            }

            // Null when no top-level object converted, for example when all geometry sits inside
            // geometry instances.
            if (gsolid != null)
            {
                return new AC.Applications.StruWalker.Controls.Body(model, gsolid);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up the room the instance leads into, or else the room it stands in, in the phase
        /// the instance was created in. Any exception from the lookup is swallowed, and the result
        /// is null.
        /// </summary>
        private Autodesk.Revit.DB.Architecture.Room GetRoom(UIDocument revitDocument, FamilyInstance instance)
        {
            try
            {
                Autodesk.Revit.DB.Phase phaseCreated = revitDocument.Document.GetElement(instance.CreatedPhaseId) as Autodesk.Revit.DB.Phase;
                if (phaseCreated != null)
                {
                    Autodesk.Revit.DB.Architecture.Room room = instance.get_ToRoom(phaseCreated) ?? instance.get_Room(phaseCreated);
                    if (room != null)
                    {
                        return room;
                    }
                }
                return null;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Returns the MEP space holding the instance in its creation phase, but only when the
        /// instance's MEPModel has a connector manager. If reading MEPModel.ConnectorManager
        /// throws, the catch turns that, like any other failure, into null. The caller then leaves
        /// Space absent.
        /// </summary>
        private Autodesk.Revit.DB.Mechanical.Space GetSpace(UIDocument revitDocument, FamilyInstance instance)
        {
            try
            {
                Autodesk.Revit.DB.Phase phaseCreated = revitDocument.Document.GetElement(instance.CreatedPhaseId) as Phase;
                // Both checks must pass before the space is queried. A null phase returns null
                // without touching MEPModel.
                if (phaseCreated != null && instance.MEPModel.ConnectorManager != null)
                {
                    Autodesk.Revit.DB.Mechanical.Space space = instance.get_Space(phaseCreated);
                    if (space != null)
                    {
                        return space;
                    }
                }
                return null;
            }
            catch
            { }
            return null;
        }
        #endregion //Private functions
    }
}
