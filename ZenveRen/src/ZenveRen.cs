/*
 * Reads and writes a fixed set of RENNETRA data types in the protocol buffers wire format, as a
 * protobuf-net TypeModel. The library calls GetKeyImpl to turn a type into a key, then calls
 * Serialize or Deserialize with that key, and each switch casts the object and passes it to the
 * matching private Write or Read overload. Those overloads call one another for nested objects, so
 * a LanveNor is written as a tree of length-prefixed sub-messages that ends at RENNETRAVector2
 * leaves. Every Read merges into the object it is given, or creates one when given null, and every
 * Write leaves out fields holding null, zero or false. The class holds no mutable state, and the
 * only data its methods share is the read-only knownTypes table.
 */
using System;
using System.Collections.Generic;
using global::ProtoBuf.Meta;

namespace RENNETRA{
    
    /// <summary>
    /// Sealed and without instance fields or a constructor of its own, so the implicit
    /// parameterless constructor is used. All behaviour comes from the three overrides, which
    /// protobuf-net calls, and the static Read and Write overloads behind them.
    /// </summary>
    public sealed class ZenveRen : global::ProtoBuf.Meta.TypeModel{
        
        /// <summary>
        /// The position of each type in this array is its key. GetKeyImpl returns that index, and
        /// Serialize and Deserialize switch on the same numbers: LanveNor is 0 and
        /// RENNETRARouteScheduleData is 15. Inserting or reordering an entry shifts every later
        /// key, so both switches must change in step. Appending at the end is the only edit that
        /// leaves the existing cases pointing at the right overloads.
        /// </summary>
        static readonly System.Type[] knownTypes = new System.Type[] {
                typeof(global::RENNETRA.LanveNor),
                typeof(global::RENNETRA.LanveNorClient),
                typeof(global::RENNETRA.LanveNorWeb),
                typeof(global::RENNETRA.RENNETRAVector2),
                typeof(global::RENNETRA.RENNETRAVector3),
                typeof(global::RENNETRA.RENNETRAViewData),
                typeof(global::RENNETRA.RENNETRAPlayerData),
                typeof(global::RENNETRA.RENNETRAWeaponData),
                typeof(global::RENNETRA.RENNETRAFastColliderNode),
                typeof(global::RENNETRA.RENNETRAFishData),
                typeof(global::RENNETRA.RENNETRAFishGroupData),
                typeof(global::RENNETRA.RENNETRARouteGroupData),
                typeof(global::RENNETRA.DORTAVIOPolyLineData),
                typeof(global::RENNETRA.RENNETRARouteData),
                typeof(global::RENNETRA.RENNETRASeasonData),
                typeof(global::RENNETRA.RENNETRARouteScheduleData)};
        /// <summary>
        /// Turns a type into its key by a linear search of knownTypes, so with 16 entries a lookup
        /// makes at most 16 comparisons. Serialize and Deserialize receive this key, which is why
        /// the array order and both switches have to agree.
        /// </summary>
        protected override int GetKeyImpl(System.Type type) {
            // IndexOf compares types for exact equality, so a type that is not listed gets -1, and
            // so does a subclass of a listed type.
            return global::System.Array.IndexOf(knownTypes, type);
        }
        
        #region Read methods
        
        /// <summary>
        /// Reads one LanveNor, merging into instance when it is not null. Fields
        /// absent from the stream keep the value instance already had, and every list field appends
        /// to an existing list. Reading the same bytes twice into one object therefore doubles each
        /// list.
        /// </summary>
        private static global::RENNETRA.LanveNor Read(global::RENNETRA.LanveNor instance, global::ProtoBuf.ProtoReader source){
            
            // num holds the field number from the latest header. The wire type is kept inside
            // source, and ReadSingle, ReadInt32 and the sub-item calls consult it there.
            int num;
            // ReadFieldHeader returns 0 at the end of the current message, which is either the end
            // of the stream or the length limit set by an enclosing StartSubItem, and that ends
            // the loop. Field numbers with no case below go to default.
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        // Every case creates the instance lazily before it touches any field. A
                        // caller that passes null therefore still gets an object, and that object
                        // exists before any nested Read runs for it.
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNor();
                            // NoteObject registers the new object with the reader straight after
                            // construction and before any of its fields or children are read.
                            // Every lazy-creation block in this class repeats this pair, so a new
                            // case has to create and register the object in the same way.
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The current view, which may be null, is passed down so that its fields
                        // are merged rather than replaced. For example, a view that already has a
                        // topLeft keeps it unless this sub-message carries the view's own field 1.
                        global::RENNETRA.RENNETRAViewData _view_01 = instance.view;
                        // StartSubItem reads the length prefix and limits the reader to that many
                        // bytes. The nested Read therefore stops at the end of the view and does
                        // not consume later LanveNor fields. The token must reach EndSubItem only
                        // after the nested read has finished.
                        global::ProtoBuf.SubItemToken _view_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::RENNETRA.RENNETRAViewData _view_02 = Read(_view_01, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(_view_token_01, source);
                        // The RENNETRAViewData Read always returns an object, so this assignment
                        // always happens. When view was already set, the returned object is that
                        // same view and the assignment changes nothing.
                        var _view_hasValue_01 = (_view_02 != null);
                        if (_view_hasValue_01) {
                            instance.view = _view_02;
                        }
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNor();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // tmp6 starts as the current players list, and _0players__lateAdd03 keeps
                        // that original reference. When players is null, tmp6 becomes a new list
                        // that is attached to instance only after all the elements in this run
                        // have been read.
                        List<global::RENNETRA.RENNETRAPlayerData> tmp6 = instance.players;
                        List<global::RENNETRA.RENNETRAPlayerData> _players_04 = tmp6;
                        var _0players__lateAdd03 = tmp6;
                        if (tmp6 == null) {
                            tmp6 = new List<global::RENNETRA.RENNETRAPlayerData>();
                        }
                        // FieldNumber is 2 at this point. It is kept so that the loop can go on
                        // consuming consecutive headers that carry this same number.
                        int _0players_ = source.FieldNumber;
                        // One pass per element. TryReadFieldHeader consumes the next header only
                        // when its number matches, so adjacent players are read here in one pass.
                        // If another field comes in between and field 2 appears again later, the
                        // outer loop enters this case again and appends to the same list.
                        do {
                            List<global::RENNETRA.RENNETRAPlayerData> _players_tmp25 = tmp6;
                            global::ProtoBuf.SubItemToken _players_token_04 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each element is read from a null start, so every player is a new
                            // object, even when the list already held players.
                            global::RENNETRA.RENNETRAPlayerData _players_05 = Read((global::RENNETRA.RENNETRAPlayerData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_players_token_04, source);
                            _players_tmp25.Add(_players_05);
                        } while (source.TryReadFieldHeader(_0players_));
                        // Two cases. If players was null, lateAdd is null and tmp6 is a new list,
                        // so the references differ and the new list is assigned below. If players
                        // held a list, tmp6 is that same list, the elements have already been
                        // added to it in place, and _players_04 becomes null so no assignment
                        // happens.
                        _players_04 = ((object)_0players__lateAdd03 == (object)tmp6 ? null : tmp6);
                        if (_players_04 != null) {
                            instance.players = _players_04;
                        }
                        break;
                    case 3:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNor();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 3 uses the same append pattern as players. An existing weapons
                        // list receives the new elements in place, and a new list is attached only
                        // when weapons was null.
                        List<global::RENNETRA.RENNETRAWeaponData> tmp7 = instance.weapons;
                        List<global::RENNETRA.RENNETRAWeaponData> _weapons_01 = tmp7;
                        var _0weapons__lateAdd01 = tmp7;
                        if (tmp7 == null) {
                            tmp7 = new List<global::RENNETRA.RENNETRAWeaponData>();
                        }
                        int _0weapons_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRAWeaponData> _weapons_tmp26 = tmp7;
                            global::ProtoBuf.SubItemToken _weapons_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // A weapons field with three elements arrives as three consecutive
                            // field-3 headers, each with its own length prefix. This loop reads
                            // all three before control returns to the outer switch.
                            global::RENNETRA.RENNETRAWeaponData _weapons_02 = Read((global::RENNETRA.RENNETRAWeaponData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_weapons_token_01, source);
                            _weapons_tmp26.Add(_weapons_02);
                        } while (source.TryReadFieldHeader(_0weapons_));
                        _weapons_01 = ((object)_0weapons__lateAdd01 == (object)tmp7 ? null : tmp7);
                        if (_weapons_01 != null) {
                            instance.weapons = _weapons_01;
                        }
                        break;
                    case 4:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNor();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 4 follows the same pattern. Each fish holds its own list of
                        // collider nodes, and each node holds two vectors, so this call reaches
                        // three Read levels below LanveNor.
                        List<global::RENNETRA.RENNETRAFishData> tmp8 = instance.fishes;
                        List<global::RENNETRA.RENNETRAFishData> _fishes_01 = tmp8;
                        var _0fishes__lateAdd01 = tmp8;
                        if (tmp8 == null) {
                            tmp8 = new List<global::RENNETRA.RENNETRAFishData>();
                        }
                        int _0fishes_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRAFishData> _fishes_tmp27 = tmp8;
                            global::ProtoBuf.SubItemToken _fishes_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::RENNETRA.RENNETRAFishData _fishes_02 = Read((global::RENNETRA.RENNETRAFishData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_fishes_token_01, source);
                            _fishes_tmp27.Add(_fishes_02);
                        } while (source.TryReadFieldHeader(_0fishes_));
                        _fishes_01 = ((object)_0fishes__lateAdd01 == (object)tmp8 ? null : tmp8);
                        if (_fishes_01 != null) {
                            instance.fishes = _fishes_01;
                        }
                        break;
                    case 5:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNor();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 5 follows the same pattern. Inside each group, appearTimes can
                        // arrive in packed or unpacked form, and the nested Read handles both.
                        List<global::RENNETRA.RENNETRAFishGroupData> tmp9 = instance.fishGroups;
                        List<global::RENNETRA.RENNETRAFishGroupData> _fishGroups_01 = tmp9;
                        var _0fishGroups__lateAdd01 = tmp9;
                        if (tmp9 == null) {
                            tmp9 = new List<global::RENNETRA.RENNETRAFishGroupData>();
                        }
                        int _0fishGroups_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRAFishGroupData> _fishGroups_tmp28 = tmp9;
                            global::ProtoBuf.SubItemToken _fishGroups_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::RENNETRA.RENNETRAFishGroupData _fishGroups_02 = Read((global::RENNETRA.RENNETRAFishGroupData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_fishGroups_token_01, source);
                            _fishGroups_tmp28.Add(_fishGroups_02);
                        } while (source.TryReadFieldHeader(_0fishGroups_));
                        _fishGroups_01 = ((object)_0fishGroups__lateAdd01 == (object)tmp9 ? null : tmp9);
                        if (_fishGroups_01 != null) {
                            instance.fishGroups = _fishGroups_01;
                        }
                        break;
                    case 6:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNor();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 6 is a single float, four little-endian bytes under wire type
                        // Fixed32, which matches the Write overload. If field 6 appears twice, the
                        // later value overwrites the earlier one.
                        float _samplingInterval_01 = source.ReadSingle();
                        instance.samplingInterval = _samplingInterval_01;
                        break;
                    case 7:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNor();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 7 follows the same append pattern. Route groups nest routes,
                        // polylines and polyline nodes, so one element here can lead to four
                        // further levels of Read.
                        List<global::RENNETRA.RENNETRARouteGroupData> tmp10 = instance.routeGroups;
                        List<global::RENNETRA.RENNETRARouteGroupData> _routeGroups_01 = tmp10;
                        var _0routeGroups__lateAdd01 = tmp10;
                        if (tmp10 == null) {
                            tmp10 = new List<global::RENNETRA.RENNETRARouteGroupData>();
                        }
                        int _0routeGroups_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRARouteGroupData> _routeGroups_tmp29 = tmp10;
                            global::ProtoBuf.SubItemToken _routeGroups_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::RENNETRA.RENNETRARouteGroupData _routeGroups_02 = Read((global::RENNETRA.RENNETRARouteGroupData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_routeGroups_token_01, source);
                            _routeGroups_tmp29.Add(_routeGroups_02);
                        } while (source.TryReadFieldHeader(_0routeGroups_));
                        _routeGroups_01 = ((object)_0routeGroups__lateAdd01 == (object)tmp10 ? null : tmp10);
                        if (_routeGroups_01 != null) {
                            instance.routeGroups = _routeGroups_01;
                        }
                        break;
                    case 8:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNor();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 8 follows the same pattern. Each season carries its own list of
                        // route schedules, which the nested Read appends in the same way.
                        List<global::RENNETRA.RENNETRASeasonData> tmp11 = instance.seasons;
                        List<global::RENNETRA.RENNETRASeasonData> _seasons_01 = tmp11;
                        var _0seasons__lateAdd01 = tmp11;
                        if (tmp11 == null) {
                            tmp11 = new List<global::RENNETRA.RENNETRASeasonData>();
                        }
                        int _0seasons_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRASeasonData> _seasons_tmp30 = tmp11;
                            global::ProtoBuf.SubItemToken _seasons_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::RENNETRA.RENNETRASeasonData _seasons_02 = Read((global::RENNETRA.RENNETRASeasonData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_seasons_token_01, source);
                            _seasons_tmp30.Add(_seasons_02);
                        } while (source.TryReadFieldHeader(_0seasons_));
                        _seasons_01 = ((object)_0seasons__lateAdd01 == (object)tmp11 ? null : tmp11);
                        if (_seasons_01 != null) {
                            instance.seasons = _seasons_01;
                        }
                        break;
                    // Field numbers with no case, such as 9 or above, are skipped, so a payload
                    // that carries extra fields still reads. Their contents are dropped, and Write
                    // does not emit them again.
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNor();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // SkipField uses the wire type of the current header to find how many
                        // bytes to pass over, including the full length of a length-prefixed
                        // field.
                        source.SkipField();
                        break;
                }
            }
            // instance can still be null here only if the message held no fields at all, for
            // example an empty payload. The caller then receives a new LanveNor rather than null.
            if (instance == null) {
                instance = new global::RENNETRA.LanveNor();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// The field numbers are local to each type. Here routeGroups is 1 and fishGroups is 2,
        /// whereas LanveNor uses 7 and 5. A payload must be read back as the same type
        /// it was written as.
        /// </summary>
        private static global::RENNETRA.LanveNorClient Read(global::RENNETRA.LanveNorClient instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            // The loop has the same structure as the LanveNor Read. Only fields 1 and 2 are
            // recognised, and anything else is skipped through default.
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNorClient();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // routeGroups receives new elements in place when it already exists. A new
                        // list is created and attached only when routeGroups was null.
                        List<global::RENNETRA.RENNETRARouteGroupData> tmp11 = instance.routeGroups;
                        List<global::RENNETRA.RENNETRARouteGroupData> _routeGroups_03 = tmp11;
                        var _0routeGroups__lateAdd03 = tmp11;
                        if (tmp11 == null) {
                            tmp11 = new List<global::RENNETRA.RENNETRARouteGroupData>();
                        }
                        int _0routeGroups_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRARouteGroupData> _routeGroups_tmp31 = tmp11;
                            global::ProtoBuf.SubItemToken _routeGroups_token_03 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each route group is read from a null start into a new object. Its
                            // routes, polylines and nodes are read by the nested overloads before
                            // EndSubItem returns here.
                            global::RENNETRA.RENNETRARouteGroupData _routeGroups_04 = Read((global::RENNETRA.RENNETRARouteGroupData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_routeGroups_token_03, source);
                            _routeGroups_tmp31.Add(_routeGroups_04);
                        } while (source.TryReadFieldHeader(_0routeGroups_));
                        // Identity comparison: a null here means the elements went into the list
                        // instance already owned. A non-null value means a list was created above
                        // and still has to be attached.
                        _routeGroups_03 = ((object)_0routeGroups__lateAdd03 == (object)tmp11 ? null : tmp11);
                        if (_routeGroups_03 != null) {
                            instance.routeGroups = _routeGroups_03;
                        }
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNorClient();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 2 holds fish groups, under the same append rule. Repeated headers
                        // that follow one another are consumed by the inner loop, and headers
                        // further apart re-enter this case.
                        List<global::RENNETRA.RENNETRAFishGroupData> tmp12 = instance.fishGroups;
                        List<global::RENNETRA.RENNETRAFishGroupData> _fishGroups_03 = tmp12;
                        var _0fishGroups__lateAdd03 = tmp12;
                        if (tmp12 == null) {
                            tmp12 = new List<global::RENNETRA.RENNETRAFishGroupData>();
                        }
                        int _0fishGroups_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRAFishGroupData> _fishGroups_tmp29 = tmp12;
                            global::ProtoBuf.SubItemToken _fishGroups_token_03 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::RENNETRA.RENNETRAFishGroupData _fishGroups_04 = Read((global::RENNETRA.RENNETRAFishGroupData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_fishGroups_token_03, source);
                            _fishGroups_tmp29.Add(_fishGroups_04);
                        } while (source.TryReadFieldHeader(_0fishGroups_));
                        _fishGroups_03 = ((object)_0fishGroups__lateAdd03 == (object)tmp12 ? null : tmp12);
                        if (_fishGroups_03 != null) {
                            instance.fishGroups = _fishGroups_03;
                        }
                        break;
                    // Unknown fields, including the field numbers LanveNor uses for other data,
                    // are skipped here.
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNorClient();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // An empty message still produces a LanveNorClient, so Deserialize never returns null
            // for this key.
            if (instance == null) {
                instance = new global::RENNETRA.LanveNorClient();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// In this type weapons is field 1 and fishes is field 2, unlike LanveNor
        /// where they are 3 and 4. Renumbering any of them breaks data already stored in this
        /// format.
        /// </summary>
        private static global::RENNETRA.LanveNorWeb Read(global::RENNETRA.LanveNorWeb instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNorWeb();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // weapons grows in place when it is present. A new list is attached only
                        // when weapons was null, which follows the same identity test used in
                        // every list case.
                        List<global::RENNETRA.RENNETRAWeaponData> tmp6 = instance.weapons;
                        List<global::RENNETRA.RENNETRAWeaponData> _weapons_03 = tmp6;
                        var _0weapons__lateAdd03 = tmp6;
                        if (tmp6 == null) {
                            tmp6 = new List<global::RENNETRA.RENNETRAWeaponData>();
                        }
                        int _0weapons_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRAWeaponData> _weapons_tmp32 = tmp6;
                            global::ProtoBuf.SubItemToken _weapons_token_03 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Every weapon is read into a new object. Its id and barrelDistance
                            // keep their constructor values whenever the writer left them out
                            // because they were zero.
                            global::RENNETRA.RENNETRAWeaponData _weapons_04 = Read((global::RENNETRA.RENNETRAWeaponData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_weapons_token_03, source);
                            _weapons_tmp32.Add(_weapons_04);
                        } while (source.TryReadFieldHeader(_0weapons_));
                        _weapons_03 = ((object)_0weapons__lateAdd03 == (object)tmp6 ? null : tmp6);
                        if (_weapons_03 != null) {
                            instance.weapons = _weapons_03;
                        }
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNorWeb();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 2 carries fishes, and each one has its own nested collider-node
                        // list.
                        List<global::RENNETRA.RENNETRAFishData> tmp7 = instance.fishes;
                        List<global::RENNETRA.RENNETRAFishData> _fishes_03 = tmp7;
                        var _0fishes__lateAdd03 = tmp7;
                        if (tmp7 == null) {
                            tmp7 = new List<global::RENNETRA.RENNETRAFishData>();
                        }
                        int _0fishes_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRAFishData> _fishes_tmp30 = tmp7;
                            global::ProtoBuf.SubItemToken _fishes_token_03 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::RENNETRA.RENNETRAFishData _fishes_04 = Read((global::RENNETRA.RENNETRAFishData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_fishes_token_03, source);
                            _fishes_tmp30.Add(_fishes_04);
                        } while (source.TryReadFieldHeader(_0fishes_));
                        // A null result here means the elements were appended to the existing
                        // fishes list, so there is nothing to assign.
                        _fishes_03 = ((object)_0fishes__lateAdd03 == (object)tmp7 ? null : tmp7);
                        if (_fishes_03 != null) {
                            instance.fishes = _fishes_03;
                        }
                        break;
                    // Fields other than 1 and 2 are skipped, so a LanveNorWeb read ignores any
                    // extra data in the payload.
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.LanveNorWeb();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // A zero-length payload still yields a new LanveNorWeb.
            if (instance == null) {
                instance = new global::RENNETRA.LanveNorWeb();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads x as field 1 and y as field 2, both Fixed32 floats. Write leaves out a zero
        /// component, but a missing field here keeps whatever value instance already holds, which
        /// for a new object is the value RENNETRAVector2's constructor sets.
        /// </summary>
        private static global::RENNETRA.RENNETRAVector2 Read(global::RENNETRA.RENNETRAVector2 instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAVector2();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // ReadSingle takes the four bytes that follow the header. If field 1
                        // appears twice, the later x wins.
                        float _x_01 = source.ReadSingle();
                        instance.x = _x_01;
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAVector2();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Same rule for y. For example, a payload holding only field 2 with 3.5
                        // sets y to 3.5 and leaves x unchanged.
                        float _y_01 = source.ReadSingle();
                        instance.y = _y_01;
                        break;
                    // Any other field, such as a z sent by a RENNETRAVector3 writer, is skipped
                    // here.
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAVector2();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            // An empty sub-message, which Write produces for (0, 0), still gives a new vector
            // here.
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRAVector2();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// The layout matches RENNETRAVector2 with z added as field 3. A Vector2 payload read as a
        /// Vector3 leaves z at its prior value, and a Vector3 payload read as a Vector2 drops z
        /// through the default case.
        /// </summary>
        private static global::RENNETRA.RENNETRAVector3 Read(global::RENNETRA.RENNETRAVector3 instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAVector3();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // x is field 1, exactly as in RENNETRAVector2.
                        float _x_04 = source.ReadSingle();
                        instance.x = _x_04;
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAVector3();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        float _y_04 = source.ReadSingle();
                        instance.y = _y_04;
                        break;
                    case 3:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAVector3();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // z is field 3 and the only field RENNETRAVector2 lacks. Write leaves it
                        // out when it is zero.
                        float _z_04 = source.ReadSingle();
                        instance.z = _z_04;
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAVector3();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRAVector3();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Merges topLeft and bottomRight into the vectors the view already holds. A payload that
        /// carries only bottomRight therefore keeps the current topLeft object and its coordinates.
        /// </summary>
        private static global::RENNETRA.RENNETRAViewData Read(global::RENNETRA.RENNETRAViewData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAViewData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The existing topLeft is passed in, so only the components present in the
                        // stream change. For example, an existing (1, 2) merged with a payload
                        // holding only x = 5 becomes (5, 2).
                        global::RENNETRA.RENNETRAVector2 _topLeft_01 = instance.topLeft;
                        global::ProtoBuf.SubItemToken _topLeft_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::RENNETRA.RENNETRAVector2 _topLeft_02 = Read(_topLeft_01, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(_topLeft_token_01, source);
                        var _topLeft_hasValue_01 = (_topLeft_02 != null);
                        if (_topLeft_hasValue_01) {
                            instance.topLeft = _topLeft_02;
                        }
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAViewData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        global::RENNETRA.RENNETRAVector2 _bottomRight_01 = instance.bottomRight;
                        // bottomRight is merged the same way, within its own length limit.
                        global::ProtoBuf.SubItemToken _bottomRight_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::RENNETRA.RENNETRAVector2 _bottomRight_02 = Read(_bottomRight_01, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(_bottomRight_token_01, source);
                        // The Vector2 Read always returns an object, so bottomRight is always set
                        // once field 2 has been seen.
                        var _bottomRight_hasValue_01 = (_bottomRight_02 != null);
                        if (_bottomRight_hasValue_01) {
                            instance.bottomRight = _bottomRight_02;
                        }
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAViewData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRAViewData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads a player's id and weaponPosition. Fields left out by the writer keep their prior
        /// values.
        /// </summary>
        private static global::RENNETRA.RENNETRAPlayerData Read(global::RENNETRA.RENNETRAPlayerData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAPlayerData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // ReadInt32 decodes a varint. A negative id arrives as a ten-byte varint,
                        // because the writer does not use zigzag encoding for this field.
                        int _id_01 = source.ReadInt32();
                        instance.id = _id_01;
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAPlayerData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The existing weaponPosition is merged into, not replaced. List elements
                        // are read from null, though, so in practice this starts from a new
                        // player's own value.
                        global::RENNETRA.RENNETRAVector2 _weaponPosition_01 = instance.weaponPosition;
                        global::ProtoBuf.SubItemToken _weaponPosition_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::RENNETRA.RENNETRAVector2 _weaponPosition_02 = Read(_weaponPosition_01, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(_weaponPosition_token_01, source);
                        var _weaponPosition_hasValue_01 = (_weaponPosition_02 != null);
                        if (_weaponPosition_hasValue_01) {
                            instance.weaponPosition = _weaponPosition_02;
                        }
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAPlayerData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRAPlayerData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads id as field 1 and barrelDistance as field 2.
        /// </summary>
        private static global::RENNETRA.RENNETRAWeaponData Read(global::RENNETRA.RENNETRAWeaponData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAWeaponData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // A zero id is never written, so after a round trip it comes back as the
                        // new object's constructor value.
                        int _id_04 = source.ReadInt32();
                        instance.id = _id_04;
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAWeaponData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // barrelDistance is a Fixed32 float. A later duplicate of field 2
                        // overwrites the earlier one.
                        float _barrelDistance_01 = source.ReadSingle();
                        instance.barrelDistance = _barrelDistance_01;
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAWeaponData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRAWeaponData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads two end points as Vector2 sub-messages and a float radius.
        /// </summary>
        private static global::RENNETRA.RENNETRAFastColliderNode Read(global::RENNETRA.RENNETRAFastColliderNode instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFastColliderNode();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // firstPt is merged into any existing point, within the length limit of
                        // its sub-message.
                        global::RENNETRA.RENNETRAVector2 _firstPt_01 = instance.firstPt;
                        global::ProtoBuf.SubItemToken _firstPt_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::RENNETRA.RENNETRAVector2 _firstPt_02 = Read(_firstPt_01, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(_firstPt_token_01, source);
                        var _firstPt_hasValue_01 = (_firstPt_02 != null);
                        if (_firstPt_hasValue_01) {
                            instance.firstPt = _firstPt_02;
                        }
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFastColliderNode();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // lastPt follows the same merge rule, under field 2.
                        global::RENNETRA.RENNETRAVector2 _lastPt_01 = instance.lastPt;
                        global::ProtoBuf.SubItemToken _lastPt_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        global::RENNETRA.RENNETRAVector2 _lastPt_02 = Read(_lastPt_01, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(_lastPt_token_01, source);
                        var _lastPt_hasValue_01 = (_lastPt_02 != null);
                        if (_lastPt_hasValue_01) {
                            instance.lastPt = _lastPt_02;
                        }
                        break;
                    case 3:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFastColliderNode();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // radius is field 3. It is absent from the payload when it was zero on the
                        // writing side.
                        float _radius_01 = source.ReadSingle();
                        instance.radius = _radius_01;
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFastColliderNode();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRAFastColliderNode();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads a fish id and its collider nodes. The nodes are appended to any list the fish
        /// already has.
        /// </summary>
        private static global::RENNETRA.RENNETRAFishData Read(global::RENNETRA.RENNETRAFishData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFishData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // id is a varint under field 1.
                        int _id_07 = source.ReadInt32();
                        instance.id = _id_07;
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFishData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // colliderNodes receives new elements in place when present. When it was
                        // null, a new list is created here and attached after the run has been
                        // read.
                        List<global::RENNETRA.RENNETRAFastColliderNode> tmp12 = instance.colliderNodes;
                        List<global::RENNETRA.RENNETRAFastColliderNode> _colliderNodes_01 = tmp12;
                        var _0colliderNodes__lateAdd01 = tmp12;
                        if (tmp12 == null) {
                            tmp12 = new List<global::RENNETRA.RENNETRAFastColliderNode>();
                        }
                        int _0colliderNodes_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRAFastColliderNode> _colliderNodes_tmp31 = tmp12;
                            global::ProtoBuf.SubItemToken _colliderNodes_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each node is read into a new object, together with its own firstPt
                            // and lastPt sub-messages.
                            global::RENNETRA.RENNETRAFastColliderNode _colliderNodes_02 = Read((global::RENNETRA.RENNETRAFastColliderNode)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_colliderNodes_token_01, source);
                            _colliderNodes_tmp31.Add(_colliderNodes_02);
                        } while (source.TryReadFieldHeader(_0colliderNodes_));
                        _colliderNodes_01 = ((object)_0colliderNodes__lateAdd01 == (object)tmp12 ? null : tmp12);
                        if (_colliderNodes_01 != null) {
                            instance.colliderNodes = _colliderNodes_01;
                        }
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFishData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRAFishData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads id, fishId and the appearTimes floats. appearTimes accepts both packed and
        /// one-per-header encodings.
        /// </summary>
        private static global::RENNETRA.RENNETRAFishGroupData Read(global::RENNETRA.RENNETRAFishGroupData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFishGroupData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Field 1 is the group's own id, and field 2 is a separate fishId. Both
                        // are varints.
                        int _id_10 = source.ReadInt32();
                        instance.id = _id_10;
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFishGroupData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // Write leaves out a zero fishId, so a missing field 2 means the prior
                        // value is kept.
                        int _fishId_02 = source.ReadInt32();
                        instance.fishId = _fishId_02;
                        break;
                    case 3:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFishGroupData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // appearTimes grows in place when it already exists. A new list is used
                        // only when it was null, which the identity test below decides.
                        List<float> tmp10 = instance.appearTimes;
                        List<float> _appearTimes_01 = tmp10;
                        var _0appearTimes__lateAdd01 = tmp10;
                        if (tmp10 == null) {
                            tmp10 = new List<float>();
                        }
                        int _0appearTimes_;
                        // Wire type String means the packed form: one length prefix followed by
                        // raw four-byte floats with no headers in between. For example, three
                        // times take 2 + 12 = 14 bytes when the length fits in one byte.
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            global::ProtoBuf.SubItemToken _0appearTimes_token_ = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // HasSubValue stays true while bytes remain inside the packed block.
                            // Each pass then reads one float of the given Fixed32 width.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Fixed32, source)) {
                                tmp10.Add(source.ReadSingle());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(_0appearTimes_token_, source);
                        } else {
                            // Otherwise each float has its own field-3 header, which is the form
                            // Write produces, and consecutive ones are read in a single loop.
                            _0appearTimes_ = source.FieldNumber;
                            do {
                                tmp10.Add(source.ReadSingle());
                            } while (source.TryReadFieldHeader(_0appearTimes_));
                        }
                        // Same identity test as for the message lists: a null result means the
                        // floats were appended to the existing list.
                        _appearTimes_01 = ((object)_0appearTimes__lateAdd01 == (object)tmp10 ? null : tmp10);
                        if (_appearTimes_01 != null) {
                            instance.appearTimes = _appearTimes_01;
                        }
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRAFishGroupData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRAFishGroupData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads a route group's name and its routes.
        /// </summary>
        private static global::RENNETRA.RENNETRARouteGroupData Read(global::RENNETRA.RENNETRARouteGroupData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteGroupData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The name is assigned only when ReadString yields a value. Write emits
                        // field 1 only for a non-null name, so a missing field 1 leaves
                        // routeGroupName as it was.
                        string _routeGroupName_01 = source.ReadString();
                        if (_routeGroupName_01 != null) {
                            instance.routeGroupName = _routeGroupName_01;
                        }
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteGroupData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // routes receives new elements in place when present, and a new list is
                        // attached only when routes was null.
                        List<global::RENNETRA.RENNETRARouteData> tmp9 = instance.routes;
                        List<global::RENNETRA.RENNETRARouteData> _routes_01 = tmp9;
                        var _0routes__lateAdd01 = tmp9;
                        if (tmp9 == null) {
                            tmp9 = new List<global::RENNETRA.RENNETRARouteData>();
                        }
                        int _0routes_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRARouteData> _routes_tmp29 = tmp9;
                            global::ProtoBuf.SubItemToken _routes_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each route is a new object whose polylines are read by the nested
                            // Read before EndSubItem.
                            global::RENNETRA.RENNETRARouteData _routes_02 = Read((global::RENNETRA.RENNETRARouteData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_routes_token_01, source);
                            _routes_tmp29.Add(_routes_02);
                        } while (source.TryReadFieldHeader(_0routes_));
                        _routes_01 = ((object)_0routes__lateAdd01 == (object)tmp9 ? null : tmp9);
                        if (_routes_01 != null) {
                            instance.routes = _routes_01;
                        }
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteGroupData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRARouteGroupData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Polyline nodes are read as fresh RENNETRAVector2 objects in stream order. Existing nodes
        /// are kept and the new ones follow them.
        /// </summary>
        private static global::RENNETRA.DORTAVIOPolyLineData Read(global::RENNETRA.DORTAVIOPolyLineData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.DORTAVIOPolyLineData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // nodes receives the new vectors in place when present. A new list is
                        // attached only when nodes was null.
                        List<global::RENNETRA.RENNETRAVector2> tmp12 = instance.nodes;
                        List<global::RENNETRA.RENNETRAVector2> _nodes_01 = tmp12;
                        var _0nodes__lateAdd01 = tmp12;
                        if (tmp12 == null) {
                            tmp12 = new List<global::RENNETRA.RENNETRAVector2>();
                        }
                        int _0nodes_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRAVector2> _nodes_tmp32 = tmp12;
                            global::ProtoBuf.SubItemToken _nodes_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::RENNETRA.RENNETRAVector2 _nodes_02 = Read((global::RENNETRA.RENNETRAVector2)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_nodes_token_01, source);
                            _nodes_tmp32.Add(_nodes_02);
                        } while (source.TryReadFieldHeader(_0nodes_));
                        // A null result means the vectors went into the existing nodes list.
                        _nodes_01 = ((object)_0nodes__lateAdd01 == (object)tmp12 ? null : tmp12);
                        if (_nodes_01 != null) {
                            instance.nodes = _nodes_01;
                        }
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.DORTAVIOPolyLineData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.DORTAVIOPolyLineData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads five fields: id, isGroup, fishId, fishGroupId and polyLines. Write leaves out each
        /// of them whenever it holds its default value.
        /// </summary>
        private static global::RENNETRA.RENNETRARouteData Read(global::RENNETRA.RENNETRARouteData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // id is a varint under field 1.
                        int _id_13 = source.ReadInt32();
                        instance.id = _id_13;
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // isGroup is a varint bool. Write emits it only when it is true, so a
                        // missing field 2 keeps the prior value.
                        bool _isGroup_01 = source.ReadBoolean();
                        instance.isGroup = _isGroup_01;
                        break;
                    case 3:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // fishId is field 3 here, while RENNETRAFishGroupData stores its fishId
                        // under field 2.
                        int _fishId_03 = source.ReadInt32();
                        instance.fishId = _fishId_03;
                        break;
                    case 4:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // fishGroupId is field 4 and is left out when zero.
                        int _fishGroupId_01 = source.ReadInt32();
                        instance.fishGroupId = _fishGroupId_01;
                        break;
                    case 5:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // polyLines receives new elements in place when present. When polyLines
                        // was null, a new list is created and attached after the run.
                        List<global::RENNETRA.DORTAVIOPolyLineData> tmp11 = instance.polyLines;
                        List<global::RENNETRA.DORTAVIOPolyLineData> _polyLines_01 = tmp11;
                        var _0polyLines__lateAdd01 = tmp11;
                        if (tmp11 == null) {
                            tmp11 = new List<global::RENNETRA.DORTAVIOPolyLineData>();
                        }
                        int _0polyLines_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.DORTAVIOPolyLineData> _polyLines_tmp33 = tmp11;
                            global::ProtoBuf.SubItemToken _polyLines_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each polyline is read into a new object together with its nodes.
                            global::RENNETRA.DORTAVIOPolyLineData _polyLines_02 = Read((global::RENNETRA.DORTAVIOPolyLineData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_polyLines_token_01, source);
                            _polyLines_tmp33.Add(_polyLines_02);
                        } while (source.TryReadFieldHeader(_0polyLines_));
                        _polyLines_01 = ((object)_0polyLines__lateAdd01 == (object)tmp11 ? null : tmp11);
                        if (_polyLines_01 != null) {
                            instance.polyLines = _polyLines_01;
                        }
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRARouteData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads id, isRandom, totalTime, routeGroupName and routeSchedules as fields 1 to 5.
        /// </summary>
        private static global::RENNETRA.RENNETRASeasonData Read(global::RENNETRA.RENNETRASeasonData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRASeasonData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // id is a varint under field 1.
                        int _id_16 = source.ReadInt32();
                        instance.id = _id_16;
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRASeasonData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // isRandom is written only when true, so a payload without field 2 keeps
                        // the prior value.
                        bool _isRandom_01 = source.ReadBoolean();
                        instance.isRandom = _isRandom_01;
                        break;
                    case 3:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRASeasonData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // totalTime is a Fixed32 float. Write leaves it out when it is exactly
                        // zero.
                        float _totalTime_01 = source.ReadSingle();
                        instance.totalTime = _totalTime_01;
                        break;
                    case 4:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRASeasonData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // The route group name is field 4 here, whereas it is field 1 in
                        // RENNETRARouteGroupData. Each type's numbering is independent.
                        string _routeGroupName_04 = source.ReadString();
                        if (_routeGroupName_04 != null) {
                            instance.routeGroupName = _routeGroupName_04;
                        }
                        break;
                    case 5:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRASeasonData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // routeSchedules receives new elements in place when present, and a new
                        // list is attached only when it was null.
                        List<global::RENNETRA.RENNETRARouteScheduleData> tmp9 = instance.routeSchedules;
                        List<global::RENNETRA.RENNETRARouteScheduleData> _routeSchedules_01 = tmp9;
                        var _0routeSchedules__lateAdd01 = tmp9;
                        if (tmp9 == null) {
                            tmp9 = new List<global::RENNETRA.RENNETRARouteScheduleData>();
                        }
                        int _0routeSchedules_ = source.FieldNumber;
                        do {
                            List<global::RENNETRA.RENNETRARouteScheduleData> _routeSchedules_tmp30 = tmp9;
                            global::ProtoBuf.SubItemToken _routeSchedules_token_01 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Each schedule is a new object holding its time and routeIds.
                            global::RENNETRA.RENNETRARouteScheduleData _routeSchedules_02 = Read((global::RENNETRA.RENNETRARouteScheduleData)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(_routeSchedules_token_01, source);
                            _routeSchedules_tmp30.Add(_routeSchedules_02);
                        } while (source.TryReadFieldHeader(_0routeSchedules_));
                        _routeSchedules_01 = ((object)_0routeSchedules__lateAdd01 == (object)tmp9 ? null : tmp9);
                        if (_routeSchedules_01 != null) {
                            instance.routeSchedules = _routeSchedules_01;
                        }
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRASeasonData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRASeasonData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads a float time and a list of int route ids. The ids accept both packed and
        /// one-per-header encodings.
        /// </summary>
        private static global::RENNETRA.RENNETRARouteScheduleData Read(global::RENNETRA.RENNETRARouteScheduleData instance, global::ProtoBuf.ProtoReader source){
            
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteScheduleData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // time is field 1, a Fixed32 float.
                        float _time_01 = source.ReadSingle();
                        instance.time = _time_01;
                        break;
                    case 2:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteScheduleData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        // routeIds grows in place when it already exists. It is replaced by a new
                        // list only when it was null.
                        List<int> tmp8 = instance.routeIds;
                        List<int> _routeIds_01 = tmp8;
                        var _0routeIds__lateAdd01 = tmp8;
                        if (tmp8 == null) {
                            tmp8 = new List<int>();
                        }
                        int _0routeIds_;
                        // Packed form: one length prefix followed by varints with no headers in
                        // between. For example, the ids 3 and 300 take 1 + 2 = 3 bytes of payload.
                        if (source.WireType == global::ProtoBuf.WireType.String) {
                            global::ProtoBuf.SubItemToken _0routeIds_token_;
                            _0routeIds_token_ = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // HasSubValue checks for bytes left in the packed block. Because
                            // varints have no fixed width, each ReadInt32 consumes as many bytes
                            // as that id needs.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, source)) {
                                tmp8.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(_0routeIds_token_, source);
                        } else {
                            // The one-per-header form, which is what Write emits. Consecutive
                            // field-2 headers are read together.
                            _0routeIds_ = source.FieldNumber;
                            do {
                                tmp8.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(_0routeIds_));
                        }
                        // A null result here means the ids were appended to the existing list.
                        _routeIds_01 = ((object)_0routeIds__lateAdd01 == (object)tmp8 ? null : tmp8);
                        if (_routeIds_01 != null) {
                            instance.routeIds = _routeIds_01;
                        }
                        break;
                    default:
                        if (instance == null) {
                            instance = new global::RENNETRA.RENNETRARouteScheduleData();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, source);
                        }
                        source.SkipField();
                        break;
                }
            }
            if (instance == null) {
                instance = new global::RENNETRA.RENNETRARouteScheduleData();
                global::ProtoBuf.ProtoReader.NoteObject(instance, source);
            }
            return instance;
        }
        #endregion
        
        #region Write methods
        
        /// <summary>
        /// Writes fields in ascending order from 1 to 8, with each object as a length-delimited
        /// sub-message. A null view or null list is left out, and an empty list writes nothing, so
        /// on reading both leave the target's field as it was.
        /// </summary>
        private static void Write(global::RENNETRA.LanveNor instance, global::ProtoBuf.ProtoWriter dest){
            
            // The check requires the exact type. ThrowUnexpectedSubtype throws for a subclass, so
            // a derived object is never written with only these base fields.
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.LanveNor)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.LanveNor), type);
            }
            // A null view is left out entirely. A non-null view always gets a header and a length,
            // even if all its vectors are null and its body is empty.
            global::RENNETRA.RENNETRAViewData _view_07 = instance.view;
            if (_view_07 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                // StartSubItem reserves room for the length prefix, and EndSubItem fills it in
                // once the nested Write has finished. The pairs therefore have to nest in the same
                // order as the calls.
                global::ProtoBuf.SubItemToken _view_token_07 = global::ProtoBuf.ProtoWriter.StartSubItem(_view_07, dest);
                Write(_view_07, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(_view_token_07, dest);
            }
            List<global::RENNETRA.RENNETRAPlayerData> _players_10 = instance.players;
            if (_players_10 != null) {
                // Each player gets its own field-2 header and length prefix. This form is what the
                // TryReadFieldHeader loop in Read consumes, one element per header.
                List<global::RENNETRA.RENNETRAPlayerData>.Enumerator enum_01 = _players_10.GetEnumerator();
                while (enum_01.MoveNext()) {
                    global::RENNETRA.RENNETRAPlayerData _players_09 = enum_01.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _players_token_10 = global::ProtoBuf.ProtoWriter.StartSubItem(_players_09, dest);
                    Write(_players_09, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_players_token_10, dest);
                }
            }
            // Weapons are written under field 3, one sub-message per element, in list order.
            List<global::RENNETRA.RENNETRAWeaponData> _weapons_05 = instance.weapons;
            if (_weapons_05 != null) {
                List<global::RENNETRA.RENNETRAWeaponData>.Enumerator enum_02 = _weapons_05.GetEnumerator();
                while (enum_02.MoveNext()) {
                    global::RENNETRA.RENNETRAWeaponData _weapons_04 = enum_02.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _weapons_token_05 = global::ProtoBuf.ProtoWriter.StartSubItem(_weapons_04, dest);
                    Write(_weapons_04, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_weapons_token_05, dest);
                }
            }
            // Fishes are written under field 4. Each one carries its collider nodes nested inside.
            List<global::RENNETRA.RENNETRAFishData> _fishes_08 = instance.fishes;
            if (_fishes_08 != null) {
                List<global::RENNETRA.RENNETRAFishData>.Enumerator enum_03 = _fishes_08.GetEnumerator();
                while (enum_03.MoveNext()) {
                    global::RENNETRA.RENNETRAFishData _fishes_07 = enum_03.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _fishes_token_08 = global::ProtoBuf.ProtoWriter.StartSubItem(_fishes_07, dest);
                    Write(_fishes_07, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_fishes_token_08, dest);
                }
            }
            // Fish groups are written under field 5.
            List<global::RENNETRA.RENNETRAFishGroupData> _fishGroups_08 = instance.fishGroups;
            if (_fishGroups_08 != null) {
                List<global::RENNETRA.RENNETRAFishGroupData>.Enumerator enum_04 = _fishGroups_08.GetEnumerator();
                while (enum_04.MoveNext()) {
                    global::RENNETRA.RENNETRAFishGroupData _fishGroups_07 = enum_04.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _fishGroups_token_08 = global::ProtoBuf.ProtoWriter.StartSubItem(_fishGroups_07, dest);
                    Write(_fishGroups_07, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_fishGroups_token_08, dest);
                }
            }
            // A samplingInterval of exactly 0, or -0, compares equal to default and is left out.
            // Any other value, including NaN, is written as a one-byte header followed by four
            // bytes.
            float _samplingInterval_04 = instance.samplingInterval;
            if (_samplingInterval_04 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_samplingInterval_04, dest);
            }
            // Route groups are written under field 7, after the scalar field 6, so the output
            // stays in field-number order.
            List<global::RENNETRA.RENNETRARouteGroupData> _routeGroups_07 = instance.routeGroups;
            if (_routeGroups_07 != null) {
                List<global::RENNETRA.RENNETRARouteGroupData>.Enumerator enum_05 = _routeGroups_07.GetEnumerator();
                while (enum_05.MoveNext()) {
                    global::RENNETRA.RENNETRARouteGroupData _routeGroups_06 = enum_05.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _routeGroups_token_07 = global::ProtoBuf.ProtoWriter.StartSubItem(_routeGroups_06, dest);
                    Write(_routeGroups_06, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_routeGroups_token_07, dest);
                }
            }
            // Seasons are written last, under field 8.
            List<global::RENNETRA.RENNETRASeasonData> _seasons_07 = instance.seasons;
            if (_seasons_07 != null) {
                List<global::RENNETRA.RENNETRASeasonData>.Enumerator enum_06 = _seasons_07.GetEnumerator();
                while (enum_06.MoveNext()) {
                    global::RENNETRA.RENNETRASeasonData _seasons_06 = enum_06.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _seasons_token_07 = global::ProtoBuf.ProtoWriter.StartSubItem(_seasons_06, dest);
                    Write(_seasons_06, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_seasons_token_07, dest);
                }
            }
        }
        
        /// <summary>
        /// These numbers must stay in step with the Read overload for LanveNorClient:
        /// routeGroups as field 1 and fishGroups as field 2.
        /// </summary>
        private static void Write(global::RENNETRA.LanveNorClient instance, global::ProtoBuf.ProtoWriter dest){
            
            // Exact type match only; a subclass of LanveNorClient throws through
            // ThrowUnexpectedSubtype.
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.LanveNorClient)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.LanveNorClient), type);
            }
            // A null routeGroups list writes nothing. Each element otherwise becomes one field-1
            // sub-message.
            List<global::RENNETRA.RENNETRARouteGroupData> _routeGroups_08 = instance.routeGroups;
            if (_routeGroups_08 != null) {
                List<global::RENNETRA.RENNETRARouteGroupData>.Enumerator enum_07 = _routeGroups_08.GetEnumerator();
                while (enum_07.MoveNext()) {
                    global::RENNETRA.RENNETRARouteGroupData _routeGroups_07 = enum_07.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _routeGroups_token_08 = global::ProtoBuf.ProtoWriter.StartSubItem(_routeGroups_07, dest);
                    Write(_routeGroups_07, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_routeGroups_token_08, dest);
                }
            }
            // Each fish group becomes one field-2 sub-message, in list order.
            List<global::RENNETRA.RENNETRAFishGroupData> _fishGroups_09 = instance.fishGroups;
            if (_fishGroups_09 != null) {
                List<global::RENNETRA.RENNETRAFishGroupData>.Enumerator enum_08 = _fishGroups_09.GetEnumerator();
                while (enum_08.MoveNext()) {
                    global::RENNETRA.RENNETRAFishGroupData _fishGroups_08 = enum_08.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _fishGroups_token_09 = global::ProtoBuf.ProtoWriter.StartSubItem(_fishGroups_08, dest);
                    Write(_fishGroups_08, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_fishGroups_token_09, dest);
                }
            }
        }
        
        /// <summary>
        /// These numbers must stay in step with the Read overload for LanveNorWeb:
        /// weapons as field 1 and fishes as field 2.
        /// </summary>
        private static void Write(global::RENNETRA.LanveNorWeb instance, global::ProtoBuf.ProtoWriter dest){
            
            // Exact type match only, as in the other Write overloads.
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.LanveNorWeb)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.LanveNorWeb), type);
            }
            // Each weapon becomes one field-1 sub-message.
            List<global::RENNETRA.RENNETRAWeaponData> _weapons_05 = instance.weapons;
            if (_weapons_05 != null) {
                List<global::RENNETRA.RENNETRAWeaponData>.Enumerator enum_07 = _weapons_05.GetEnumerator();
                while (enum_07.MoveNext()) {
                    global::RENNETRA.RENNETRAWeaponData _weapons_04 = enum_07.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _weapons_token_05 = global::ProtoBuf.ProtoWriter.StartSubItem(_weapons_04, dest);
                    Write(_weapons_04, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_weapons_token_05, dest);
                }
            }
            // Each fish becomes one field-2 sub-message, with its collider nodes nested inside.
            List<global::RENNETRA.RENNETRAFishData> _fishes_08 = instance.fishes;
            if (_fishes_08 != null) {
                List<global::RENNETRA.RENNETRAFishData>.Enumerator enum_08 = _fishes_08.GetEnumerator();
                while (enum_08.MoveNext()) {
                    global::RENNETRA.RENNETRAFishData _fishes_07 = enum_08.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _fishes_token_08 = global::ProtoBuf.ProtoWriter.StartSubItem(_fishes_07, dest);
                    Write(_fishes_07, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_fishes_token_08, dest);
                }
            }
        }
        
        /// <summary>
        /// Writes only the non-zero components. For example, (0, 3.5) writes field 2 alone in five
        /// bytes, one for the header and four for the float, while (0, 0) writes nothing and the
        /// enclosing sub-message has length zero.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRAVector2 instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRAVector2)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRAVector2), type);
            }
            // x goes under field 1 with wire type Fixed32, the width ReadSingle expects.
            float _x_04 = instance.x;
            if (_x_04 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_x_04, dest);
            }
            // y goes under field 2 under the same zero rule.
            float _y_04 = instance.y;
            if (_y_04 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_y_04, dest);
            }
        }
        
        /// <summary>
        /// A zero component is omitted, following the same rule as RENNETRAVector2.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRAVector3 instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRAVector3)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRAVector3), type);
            }
            float _x_07 = instance.x;
            if (_x_07 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_x_07, dest);
            }
            float _y_07 = instance.y;
            if (_y_07 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_y_07, dest);
            }
            // z is field 3, the only field RENNETRAVector2 lacks.
            float _z_07 = instance.z;
            if (_z_07 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_z_07, dest);
            }
        }
        
        /// <summary>
        /// Writes the two corners as nested Vector2 sub-messages. A null corner is left out.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRAViewData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRAViewData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRAViewData), type);
            }
            global::RENNETRA.RENNETRAVector2 _topLeft_04 = instance.topLeft;
            // A non-null topLeft is written even at (0, 0). Its sub-message then has length zero,
            // and reading it still creates or keeps a vector object.
            if (_topLeft_04 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken _topLeft_token_04 = global::ProtoBuf.ProtoWriter.StartSubItem(_topLeft_04, dest);
                Write(_topLeft_04, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(_topLeft_token_04, dest);
            }
            global::RENNETRA.RENNETRAVector2 _bottomRight_04 = instance.bottomRight;
            if (_bottomRight_04 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken _bottomRight_token_04 = global::ProtoBuf.ProtoWriter.StartSubItem(_bottomRight_04, dest);
                Write(_bottomRight_04, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(_bottomRight_token_04, dest);
            }
        }
        
        /// <summary>
        /// Writes id and weaponPosition. A zero id and a null position are left out.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRAPlayerData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRAPlayerData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRAPlayerData), type);
            }
            int _id_16 = instance.id;
            // WriteInt32 writes a plain varint. An id of 5 takes one byte, while any negative id
            // takes ten bytes.
            if (_id_16 != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(_id_16, dest);
            }
            global::RENNETRA.RENNETRAVector2 _weaponPosition_04 = instance.weaponPosition;
            // weaponPosition is nested under field 2 and must be bracketed by the StartSubItem and
            // EndSubItem pair.
            if (_weaponPosition_04 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken _weaponPosition_token_04 = global::ProtoBuf.ProtoWriter.StartSubItem(_weaponPosition_04, dest);
                Write(_weaponPosition_04, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(_weaponPosition_token_04, dest);
            }
        }
        
        /// <summary>
        /// Writes id and barrelDistance, leaving out zero values.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRAWeaponData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRAWeaponData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRAWeaponData), type);
            }
            int _id_19 = instance.id;
            if (_id_19 != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(_id_19, dest);
            }
            // barrelDistance goes under field 2 as a Fixed32 float when it is non-zero.
            float _barrelDistance_04 = instance.barrelDistance;
            if (_barrelDistance_04 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_barrelDistance_04, dest);
            }
        }
        
        /// <summary>
        /// Writes the two end points and the radius. Null points and a zero radius are left out.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRAFastColliderNode instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRAFastColliderNode)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRAFastColliderNode), type);
            }
            // firstPt and lastPt each become a length-delimited Vector2 sub-message.
            global::RENNETRA.RENNETRAVector2 _firstPt_04 = instance.firstPt;
            if (_firstPt_04 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken _firstPt_token_04 = global::ProtoBuf.ProtoWriter.StartSubItem(_firstPt_04, dest);
                Write(_firstPt_04, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(_firstPt_token_04, dest);
            }
            global::RENNETRA.RENNETRAVector2 _lastPt_04 = instance.lastPt;
            if (_lastPt_04 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken _lastPt_token_04 = global::ProtoBuf.ProtoWriter.StartSubItem(_lastPt_04, dest);
                Write(_lastPt_04, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(_lastPt_token_04, dest);
            }
            // radius is written last, under field 3.
            float _radius_04 = instance.radius;
            if (_radius_04 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_radius_04, dest);
            }
        }
        
        /// <summary>
        /// Writes the fish id and then each collider node as its own field-2 sub-message.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRAFishData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRAFishData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRAFishData), type);
            }
            int _id_22 = instance.id;
            if (_id_22 != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(_id_22, dest);
            }
            // A null colliderNodes list writes nothing. Nodes are written in list order, and Read
            // appends them in the same order.
            List<global::RENNETRA.RENNETRAFastColliderNode> _colliderNodes_04 = instance.colliderNodes;
            if (_colliderNodes_04 != null) {
                List<global::RENNETRA.RENNETRAFastColliderNode>.Enumerator enum_11 = _colliderNodes_04.GetEnumerator();
                while (enum_11.MoveNext()) {
                    global::RENNETRA.RENNETRAFastColliderNode _colliderNodes_03 = enum_11.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _colliderNodes_token_04 = global::ProtoBuf.ProtoWriter.StartSubItem(_colliderNodes_03, dest);
                    Write(_colliderNodes_03, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_colliderNodes_token_04, dest);
                }
            }
        }
        
        /// <summary>
        /// Writes id, fishId and appearTimes.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRAFishGroupData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRAFishGroupData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRAFishGroupData), type);
            }
            int _id_28 = instance.id;
            if (_id_28 != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(_id_28, dest);
            }
            // fishId is field 2 here. A zero fishId is left out.
            int _fishId_02 = instance.fishId;
            if (_fishId_02 != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(_fishId_02, dest);
            }
            // appearTimes is written unpacked, so each float gets its own field-3 Fixed32 header.
            // Three times cost 3 × 5 = 15 bytes. Read also accepts the packed form, but this
            // method never produces it.
            List<float> _appearTimes_10 = instance.appearTimes;
            if (_appearTimes_10 != null) {
                List<float>.Enumerator enum_17 = _appearTimes_10.GetEnumerator();
                while (enum_17.MoveNext()) {
                    float _appearTimes_09 = enum_17.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
                    global::ProtoBuf.ProtoWriter.WriteSingle(_appearTimes_09, dest);
                }
            }
        }
        
        /// <summary>
        /// Writes the route group name and its routes.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRARouteGroupData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRARouteGroupData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRARouteGroupData), type);
            }
            // Only a null name is left out. An empty string is still written as a header with
            // length zero.
            string _routeGroupName_04 = instance.routeGroupName;
            if (_routeGroupName_04 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(_routeGroupName_04, dest);
            }
            // Each route becomes one field-2 sub-message, in list order.
            List<global::RENNETRA.RENNETRARouteData> _routes_04 = instance.routes;
            if (_routes_04 != null) {
                List<global::RENNETRA.RENNETRARouteData>.Enumerator enum_19 = _routes_04.GetEnumerator();
                while (enum_19.MoveNext()) {
                    global::RENNETRA.RENNETRARouteData _routes_03 = enum_19.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _routes_token_04 = global::ProtoBuf.ProtoWriter.StartSubItem(_routes_03, dest);
                    Write(_routes_03, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_routes_token_04, dest);
                }
            }
        }
        
        /// <summary>
        /// Writes each node as a field-1 Vector2 sub-message. A node at (0, 0) still produces a
        /// header and a zero length, so the node count survives a round trip.
        /// </summary>
        private static void Write(global::RENNETRA.DORTAVIOPolyLineData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.DORTAVIOPolyLineData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.DORTAVIOPolyLineData), type);
            }
            // A null nodes list writes nothing.
            List<global::RENNETRA.RENNETRAVector2> _nodes_04 = instance.nodes;
            if (_nodes_04 != null) {
                List<global::RENNETRA.RENNETRAVector2>.Enumerator enum_23 = _nodes_04.GetEnumerator();
                while (enum_23.MoveNext()) {
                    global::RENNETRA.RENNETRAVector2 _nodes_03 = enum_23.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _nodes_token_04 = global::ProtoBuf.ProtoWriter.StartSubItem(_nodes_03, dest);
                    Write(_nodes_03, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_nodes_token_04, dest);
                }
            }
        }
        
        /// <summary>
        /// Writes id, isGroup, fishId, fishGroupId and polyLines, leaving out each one that holds
        /// its default value.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRARouteData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRARouteData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRARouteData), type);
            }
            int _id_25 = instance.id;
            if (_id_25 != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(_id_25, dest);
            }
            // Only true is written. False is left out and is restored from the target's prior
            // value on reading.
            bool _isGroup_02 = instance.isGroup;
            if (_isGroup_02) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean(_isGroup_02, dest);
            }
            // fishId goes under field 3 when it is non-zero.
            int _fishId_05 = instance.fishId;
            if (_fishId_05 != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(_fishId_05, dest);
            }
            // fishGroupId goes under field 4 when it is non-zero.
            int _fishGroupId_02 = instance.fishGroupId;
            if (_fishGroupId_02 != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(_fishGroupId_02, dest);
            }
            // Each polyline becomes one field-5 sub-message, with its nodes nested inside.
            List<global::RENNETRA.DORTAVIOPolyLineData> _polyLines_04 = instance.polyLines;
            if (_polyLines_04 != null) {
                List<global::RENNETRA.DORTAVIOPolyLineData>.Enumerator enum_33 = _polyLines_04.GetEnumerator();
                while (enum_33.MoveNext()) {
                    global::RENNETRA.DORTAVIOPolyLineData _polyLines_03 = enum_33.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _polyLines_token_04 = global::ProtoBuf.ProtoWriter.StartSubItem(_polyLines_03, dest);
                    Write(_polyLines_03, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_polyLines_token_04, dest);
                }
            }
        }
        
        /// <summary>
        /// Writes id, isRandom, totalTime, routeGroupName and routeSchedules as fields 1 to 5.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRASeasonData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRASeasonData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRASeasonData), type);
            }
            int _id_31 = instance.id;
            if (_id_31 != default(int)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(_id_31, dest);
            }
            // isRandom is written only when true.
            bool _isRandom_02 = instance.isRandom;
            if (_isRandom_02) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteBoolean(_isRandom_02, dest);
            }
            // totalTime is a Fixed32 float, left out when zero.
            float _totalTime_04 = instance.totalTime;
            if (_totalTime_04 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_totalTime_04, dest);
            }
            // A non-null name goes under field 4, the number the Read overload for
            // RENNETRASeasonData expects.
            string _routeGroupName_07 = instance.routeGroupName;
            if (_routeGroupName_07 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(_routeGroupName_07, dest);
            }
            // Each schedule becomes one field-5 sub-message.
            List<global::RENNETRA.RENNETRARouteScheduleData> _routeSchedules_07 = instance.routeSchedules;
            if (_routeSchedules_07 != null) {
                List<global::RENNETRA.RENNETRARouteScheduleData>.Enumerator enum_39 = _routeSchedules_07.GetEnumerator();
                while (enum_39.MoveNext()) {
                    global::RENNETRA.RENNETRARouteScheduleData _routeSchedules_06 = enum_39.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken _routeSchedules_token_07 = global::ProtoBuf.ProtoWriter.StartSubItem(_routeSchedules_06, dest);
                    Write(_routeSchedules_06, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(_routeSchedules_token_07, dest);
                }
            }
        }
        
        /// <summary>
        /// Writes time and routeIds.
        /// </summary>
        private static void Write(global::RENNETRA.RENNETRARouteScheduleData instance, global::ProtoBuf.ProtoWriter dest){
            
            System.Type type = instance.GetType();
            if (type != typeof(global::RENNETRA.RENNETRARouteScheduleData)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RENNETRA.RENNETRARouteScheduleData), type);
            }
            // time goes under field 1, left out when zero.
            float _time_04 = instance.time;
            if (_time_04 != default(float)) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(_time_04, dest);
            }
            // routeIds is written unpacked, so each int gets its own field-2 varint header. For
            // example, the ids 3 and 300 take (1 + 1) + (1 + 2) = 5 bytes.
            List<int> _routeIds_10 = instance.routeIds;
            if (_routeIds_10 != null) {
                List<int>.Enumerator enum_45 = _routeIds_10.GetEnumerator();
                while (enum_45.MoveNext()) {
                    int _routeIds_09 = enum_45.Current;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(_routeIds_09, dest);
                }
            }
        }

        #endregion
        /// <summary>
        /// protobuf-net calls this with the key from GetKeyImpl. Each cast matches the knownTypes
        /// entry at that index, so a value whose type does not fit its key throws
        /// InvalidCastException. A key outside 0 to 15 matches no case and writes nothing.
        /// </summary>
        protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest) {
            switch (key) {
                case 0:
                    Write((global::RENNETRA.LanveNor) value, dest);
                    break;
                case 1:
                    Write((global::RENNETRA.LanveNorClient) value, dest);
                    break;
                case 2:
                    Write((global::RENNETRA.LanveNorWeb) value, dest);
                    break;
                case 3:
                    Write((global::RENNETRA.RENNETRAVector2) value, dest);
                    break;
                case 4:
                    Write((global::RENNETRA.RENNETRAVector3) value, dest);
                    break;
                case 5:
                    Write((global::RENNETRA.RENNETRAViewData) value, dest);
                    break;
                case 6:
                    Write((global::RENNETRA.RENNETRAPlayerData) value, dest);
                    break;
                case 7:
                    Write((global::RENNETRA.RENNETRAWeaponData) value, dest);
                    break;
                case 8:
                    Write((global::RENNETRA.RENNETRAFastColliderNode) value, dest);
                    break;
                case 9:
                    Write((global::RENNETRA.RENNETRAFishData) value, dest);
                    break;
                case 10:
                    Write((global::RENNETRA.RENNETRAFishGroupData) value, dest);
                    break;
                case 11:
                    Write((global::RENNETRA.RENNETRARouteGroupData) value, dest);
                    break;
                case 12:
                    Write((global::RENNETRA.DORTAVIOPolyLineData) value, dest);
                    break;
                case 13:
                    Write((global::RENNETRA.RENNETRARouteData) value, dest);
                    break;
                case 14:
                    Write((global::RENNETRA.RENNETRASeasonData) value, dest);
                    break;
                case 15:
                    Write((global::RENNETRA.RENNETRARouteScheduleData) value, dest);
                    break;
            }
        }
        /// <summary>
        /// value is the object to merge into, or null to start a new one. Every listed key returns
        /// a non-null object, because each Read creates an instance when it has none.
        /// </summary>
        protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source) {
            switch (key) {
                case 0:
                    // Key 0 with a null value reads a new LanveNor. With an existing LanveNor, the
                    // payload is merged into it as that Read describes.
                    return Read((global::RENNETRA.LanveNor) value, source);
                case 1:
                    return Read((global::RENNETRA.LanveNorClient) value, source);
                case 2:
                    return Read((global::RENNETRA.LanveNorWeb) value, source);
                case 3:
                    return Read((global::RENNETRA.RENNETRAVector2) value, source);
                case 4:
                    return Read((global::RENNETRA.RENNETRAVector3) value, source);
                case 5:
                    return Read((global::RENNETRA.RENNETRAViewData) value, source);
                case 6:
                    return Read((global::RENNETRA.RENNETRAPlayerData) value, source);
                case 7:
                    return Read((global::RENNETRA.RENNETRAWeaponData) value, source);
                case 8:
                    return Read((global::RENNETRA.RENNETRAFastColliderNode) value, source);
                case 9:
                    return Read((global::RENNETRA.RENNETRAFishData) value, source);
                case 10:
                    return Read((global::RENNETRA.RENNETRAFishGroupData) value, source);
                case 11:
                    return Read((global::RENNETRA.RENNETRARouteGroupData) value, source);
                case 12:
                    return Read((global::RENNETRA.DORTAVIOPolyLineData) value, source);
                case 13:
                    return Read((global::RENNETRA.RENNETRARouteData) value, source);
                case 14:
                    return Read((global::RENNETRA.RENNETRASeasonData) value, source);
                case 15:
                    return Read((global::RENNETRA.RENNETRARouteScheduleData) value, source);
                // Keys outside 0 to 15, including the -1 that GetKeyImpl gives for a type that is
                // not listed, return null.
                default:
                    return null;
            }
        }
    }
}
