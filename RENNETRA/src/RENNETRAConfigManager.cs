/*
 * Downloads, caches and loads the game's remote configuration in stages that the caller starts and
 * then polls through public flags. GetAppConfig fetches a JSON app config. Its callback writes bet
 * settings and feature switches into shared state and builds a list of named data configs.
 * FetchDataConfigs then walks that list one entry at a time, reading each entry from the
 * persistent cache or downloading and caching it, and sets hasDataConfigsDownloadingFinished at
 * the end. LoadDataConfigs turns the text into the static configGun and configFish tables, using
 * bundled assets for any config without content. GetGameWorldData separately gets a
 * zlib-compressed protobuf world model from resources, cache or server, and any parse failure
 * wipes the cache folder and exits the app after a dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using System.IO;
using System.Linq;
using GFramework;
using System.Text;
using ProtoBuf.Meta;

/// <summary>
/// A scene singleton whose HTTP and dialog callbacks re-enter it, so the list index and flags below
/// are shared across asynchronous steps.
/// </summary>
public class RENNETRAConfigManager : SingletonMono<RENNETRAConfigManager> {

    /// Class to hold enable status of features
    public class Features {
        /// <summary>
        /// Every switch starts enabled and keeps that value unless the app config carries a
        /// "Feature" object, in which case all seven are overwritten from it.
        /// </summary>
        public bool COut = true;
        public bool MmCOut = true;
        public bool BetInvitation = true;
        public bool Transfer = true;
        public bool BetMode = true;
        public bool Referral = true;
        public bool TrialMode = true;
    }

    /// Flag to need to reload configs ?
    bool needReloadConfigs;

    /// Current App Config
    string currentAppConfigContent;

    /// List of config data items
    List<DataConfigItem> dataConfigList;

    /// Current downloading data config index
    int currentDataConfigIdx;

    /// Config BaseURL
    string configBaseURL;

    /// Flag to downloading is done
    public bool hasAppConfigDownloadingFinished = false;
    /// <summary>
    /// Set only when FetchDataConfig runs past the last list entry; skipped entries and failed
    /// downloads still count toward finishing.
    /// </summary>
    public bool hasDataConfigsDownloadingFinished = false;

    /// String Encoder
    UTF8Encoding encoder;
		         
    /// ConfigGun Configs
    public static RENNETRAConfigGun configGun;

    /// ConfigFish Configs
    public static RENNETRAConfigFish configFish;

    /// Game World Data
    string gameWorldDataName;
    /// <summary>
    /// The deserialized world model; while it is non-null, GetGameWorldData does not reload it from
    /// the cache.
    /// </summary>
    RENNETRA.LanveNorClient configGameWorld;
    public bool hasGameWorldDataDownloadingFinished = false;
    /// <summary>
    /// Reported by the HTTP client during a world-data download and reset to 0 when a new download
    /// starts.
    /// </summary>
    public float gameWorldDataDownloadingProgress;
    public RENNETRA.LanveNorClient ConfigGameWorld
    {
        get {
            return configGameWorld;
        }
        set {
            configGameWorld = value;
        }
    }

    /// Features Enabled
    Features _featuresEnabled;
    public Features featuresEnabled {
        get {
            return this._featuresEnabled;
        }
    }

    // Awake
    void Awake()
    {
        // Created before any app config arrives, so featuresEnabled is never null and reports
        // every feature enabled until ParseAppConfig overrides it.
        this._featuresEnabled = new Features();

        this.encoder = new UTF8Encoding();

        // Init Config path
        string path = RENNETRAFileUtil.GetPersistentPath("RENNETRA/Config");
        // Cached configs live under this folder; CleanAllDataConfigs deletes it recursively on a
        // load failure, and the next Awake recreates it.
        if (!Directory.Exists(path)) {
            Directory.CreateDirectory(path);
        }

        this.dataConfigList = new List<DataConfigItem>();

        // Starts true so the first LoadDataConfigs call always builds the tables, even when every
        // config came from the cache.
        this.needReloadConfigs = true;
    }

    /// on system started
    public void Init()
    {
        this.hasAppConfigDownloadingFinished = false;
        this.hasDataConfigsDownloadingFinished = false;
        // Drops entries from an earlier run so a repeated GetAppConfig does not append duplicates;
        // FindDataConfig returns the first match, which would be the stale one.
        this.dataConfigList.Clear();
    }

    /// Get Config by AppCode
    public void GetAppConfig()
    {
        // The response arrives later in OnAppConfigDownloadingFinished; callers wait on
        // hasAppConfigDownloadingFinished.
        SingletonMono<BCDXHTTPClient>.instance.GetText(BCDXHTTPClient.GetAPIURL("/api/app-config/" + SingletonMono<RENNETRASystem>.instance.AppCode + "/"), this.OnAppConfigDownloadingFinished);
    }

    /// Request config file finished
    /// - Parse downloaded content
    void OnAppConfigDownloadingFinished(int errorCode, string content){

        // Check error
        if (errorCode != BCDXHTTPErrorCodes.SUCCESS) {
            // On any error the list stays empty, so FetchDataConfigs finishes at once and
            // LoadDataConfigs falls back to bundled assets; configBaseURL and the bet defines keep
            // their previous values.
            this.hasAppConfigDownloadingFinished = true;
            return;
        }

        // Parse downloaded content
        this.currentAppConfigContent = content;
        Dictionary<string, string> result;
        // Besides filling result, ParseAppConfig sets configBaseURL and the shared defines, so
        // they are ready before any data config is fetched.
        this.ParseAppConfig(this.currentAppConfigContent, out result);

        // Build up DataConfigList
        foreach(var item in result) {
            var config = new DataConfigItem();
            config.name = item.Key;
            config.relativeURL = item.Value;
            this.dataConfigList.Add(config);
        }

        foreach (var item in this.dataConfigList) {
            // Only the URL's file name is kept, so cached files are keyed by it: the relative URL
            // "cfg/v3/fish.csv" maps to "RENNETRA/Config/fish.csv". A new version must use a new
            // file name, or the existing cached copy is read instead.
            item.relativePath = "RENNETRA/Config/" + Path.GetFileName(item.relativeURL);
            Debug.Log(item.name + " : " + item.relativePath);
        }

        this.hasAppConfigDownloadingFinished = true;
    }

    /// <summary>
    /// Writes straight into shared state: configBaseURL, the static RENNETRADefines bet arrays and
    /// commission rate, gameWorldDataName and the feature switches; only the ConfigFish and
    /// ConfigGun entries go into result.
    /// </summary>
    void ParseAppConfig(string content, out Dictionary<string, string> result)
    {
        result = new Dictionary<string, string>();

        JSONNode appConfig = JSON.Parse(content);
        // Unparsable content leaves result empty and every shared value untouched.
        if (appConfig == null) {
            return;
        }

        // Base URL
        this.configBaseURL = appConfig["BaseUrl"];

            // Bet Rates
            if (appConfig["BetRates"].Count > 0) {
                // A missing or empty array has Count 0 and leaves the current define unchanged.
                RENNETRADefines.BET_RATES = (from i in appConfig["BetRates"].Childs
                                         select i.AsInt).ToArray();
            }

        if (appConfig["TrialBetRates"].Count > 0) {
            RENNETRADefines.BET_RATES_TRIAL = (from i in appConfig["TrialBetRates"].Childs
                                     select i.AsInt).ToArray();
        }

        // Config downloading parts
        this.TryParseAppConfigKey("ConfigFish", appConfig, ref result);
        this.TryParseAppConfigKey("ConfigGun", appConfig, ref result);

        // BET Dealer Mode: Commission rate
        if (appConfig["BetCommissionRate"] != null) {
            // The null test relies on SimpleJSON treating a missing key as equal to null, so an
            // absent rate keeps its previous value.
            RENNETRADefines.VS_MODE_COMMISSION_RATE = appConfig["BetCommissionRate"].AsFloat;
        }

        // BET Dealer Mode: Predefine items
        if (appConfig["BetModeAmounts"].Count > 0) {
            // Copied by index into a new array, e.g. [100, 500, 1000] becomes an int[3] holding
            // those values in order.
            int[] items = new int[appConfig["BetModeAmounts"].Count];
            for (int i = 0; i < items.Length; i++) {
                items[i] = appConfig["BetModeAmounts"][i].AsInt;
            }
            RENNETRADefines.VS_MODE_BET_ITEMS = items;
        }

        // Config Game World
        this.gameWorldDataName = appConfig["ConfigGameWorld"];

        // Features
        JSONNode features = appConfig["Feature"];
        if (features != null) {
            // The JSON keys differ from the field names: CardCashOut sets COut and MoMoCashOut
            // sets MmCOut.
            this._featuresEnabled.COut = features["CardCashOut"].AsBool;
            this._featuresEnabled.MmCOut = features["MoMoCashOut"].AsBool;
            this._featuresEnabled.BetInvitation = features["BetInvitation"].AsBool;
            this._featuresEnabled.Transfer = features["Transfer"].AsBool;
            this._featuresEnabled.BetMode = features["BetMode"].AsBool;
            this._featuresEnabled.Referral = features["Referral"].AsBool;
            this._featuresEnabled.TrialMode = features["TrialMode"].AsBool;
        }
    }
    
    /// Try to parse config keys
    void TryParseAppConfigKey(string key, JSONNode data, ref Dictionary<string, string> result)
    {
        // A key absent from the app config gets no list entry, so that config later loads from the
        // bundled asset.
        if (data[key] != null) {
            result[key] = data[key];
        }
    }

    /// Fetch Data Config
    public void FetchDataConfigs()
    {
        Debug.Log("======= Fetch Data Configs ========");

        this.hasDataConfigsDownloadingFinished = false;

        // Restarts from the first entry; FetchDataConfig advances the index itself, through
        // recursion or through the download callback.
        this.currentDataConfigIdx = 0;

        this.FetchDataConfig();
    }

    /// Fetch config from Cache or Server
    void FetchDataConfig()
    {
        // End of the chain, and the only place the data-configs flag becomes true.
        if (this.currentDataConfigIdx >= this.dataConfigList.Count) {
            this.hasDataConfigsDownloadingFinished = true;
            return;
        }

        // If the config already cached ?
        if (RENNETRAFileUtil.ExistsPersistent(this.dataConfigList[this.currentDataConfigIdx].relativePath)) {
            
            // Get it
            Debug.Log("Config " + this.dataConfigList[this.currentDataConfigIdx].name + ": cached");

            // Cached reads are synchronous, so the recursion walks consecutive cached entries
            // within one call; a download pauses the chain until its callback resumes it.
            this.dataConfigList[this.currentDataConfigIdx].content = this.ReadGameConfig(this.dataConfigList[this.currentDataConfigIdx].relativePath);

            // Read next config
            this.currentDataConfigIdx ++;
            this.FetchDataConfig();
        }
        else {
            // Download it
            Debug.Log("Config " + this.dataConfigList[this.currentDataConfigIdx].name + ": download");
            SingletonMono<BCDXHTTPClient>.instance.GetText(this.configBaseURL + this.dataConfigList[this.currentDataConfigIdx].relativeURL,
                this.OnGameConfigDownloadingFinished);

            // Reload configs
            this.needReloadConfigs = true;
        }
    }

    /// OnGameConfigDownloadingFinished
    void OnGameConfigDownloadingFinished(int errorCode, string content)
    {
        // A connection failure keeps the index unchanged, so the retry dialog requests the same
        // entry again.
        if (errorCode == BCDXHTTPErrorCodes.NOT_CONNECT) {
            this.RetryFetchDataConfig();
            return;
        }

        // Any other error, or null content, skips the entry and leaves its content null, so
        // LoadDataConfigByName uses the bundled asset for it.
        if (errorCode == BCDXHTTPErrorCodes.SUCCESS && content != null) {
            // Save to cache
            this.dataConfigList[this.currentDataConfigIdx].content = content;

            // Cached as UTF-8 bytes; ReadGameConfig decodes them with the same encoder.
            RENNETRAFileUtil.WritePersistent(
                this.encoder.GetBytes(content),
                this.dataConfigList[this.currentDataConfigIdx].relativePath);
        }

        // Start download next config
        this.currentDataConfigIdx ++;
        this.FetchDataConfig();
    }

    /// Retry downloading Config
    void RetryFetchDataConfig()
    {
        // The dialog's action calls FetchDataConfig again at the unchanged currentDataConfigIdx.
        BCDXGUIMessageDialog.ShowInLoading(()=>{
            this.FetchDataConfig();
        }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.CANNOT_CONNECT_API_SERVER));
    }

    /// Read game config from file
    string ReadGameConfig(string path)
    {
        // A missing file gives an empty string, which LoadDataConfigByName treats the same as no
        // content.
        if (!RENNETRAFileUtil.ExistsPersistent(path)) {
            return string.Empty;
        }

        var data = RENNETRAFileUtil.ReadPersistent(path);

        return this.encoder.GetString(data, 0, data.Length);
    }

    /// Load Data Configs
    public void LoadDataConfigs()
    {
        // Skipped when nothing has been downloaded since the last successful load, so the existing
        // static tables are kept.
        if (!this.needReloadConfigs) {
            return;
        }

        try {
            Debug.Log("======= Load ConfigGun Configs ========");

            // Gun loads before fish; if gun throws, fish is not loaded and the failure path runs.
            this.LoadDataConfigByName<RENNETRAConfigGun>(ref configGun, "ConfigGun");
            this.LoadDataConfigByName<RENNETRAConfigFish>(ref configFish, "ConfigFish");

            // Reached only when both tables loaded without an exception.
            this.needReloadConfigs = false;
        }
        catch (Exception e) {
            Debug.LogError("Load ConfigGun Error: " + e.Message);
            // Deletes every cached config so the next start downloads fresh copies, then exits the
            // app.
            this.OnDataConfigFailure();
        }
    }

    /// Load config by Name
    /// If the config didn't exists, load from game resources
    void LoadDataConfigByName<TConfigTable>(ref TConfigTable configTable, string configName) where TConfigTable: IConfigDataTable, new()
    {
        // Find config
        var dataConfig = this.FindDataConfig(configName);

        // Load from config file (File, Raw Text)
        if (dataConfig != null && !string.IsNullOrEmpty(dataConfig.content)) {
            Debug.Log("Load config " + configName + " from data file");
            this.LoadDataConfigFromRaw<TConfigTable>(ref configTable, dataConfig.content);
        }
        else {
            // If failed, load from game asset
            Debug.Log("Load config " + configName + " from game asset");
            // The asset path mirrors the cache folder plus the config name, e.g.
            // "RENNETRA/Config/ConfigGun".
            this.LoadDataConfig<TConfigTable>(ref configTable, "RENNETRA/Config/" + configName);
        }
    }

    /// Find data config by its name
    DataConfigItem FindDataConfig(string name)
    {
        // A linear scan that returns the first entry whose name matches, or null when none does.
        foreach (var item in this.dataConfigList) {
            if (item.name == name) {
                return item;
            }
        }

        return null;
    }

    /// On Data Config load failure
    void OnDataConfigFailure()
    {
        Debug.LogError("!!!!!!! OnDataConfigFailure !!!!!!!");
        this.CleanAllDataConfigs();

        // The dialog's only action exits the app, so loading does not go on after a failure.
        BCDXGUIMessageDialog.ShowInLoading(()=>{
            RENNETRASystem.Exit();
        }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.READ_CONFIG_DATA_FAILURE));
    }

    /// Clean all config file
    void CleanAllDataConfigs()
    {
        Debug.Log("Clean all config files!");
        string path = RENNETRAFileUtil.GetPersistentPath("RENNETRA/Config");
        if (Directory.Exists(path)) {
            Directory.Delete(path, true);
        }
    }

    /// Load Data configuration from path
    public void LoadDataConfig<TConfigTable>(ref TConfigTable configTable, string assetPath) where TConfigTable: IConfigDataTable, new()
    {
        // A new table replaces whatever the caller's reference held; BeginLoadAppend and
        // EndLoadAppend bracket the single load call.
        configTable = new TConfigTable();
        configTable.BeginLoadAppend();
        configTable.LoadFromAssetPath(assetPath);
        configTable.EndLoadAppend();
    }

    /// Load data configura from raw string
    public void LoadDataConfigFromRaw<TConfigTable>(ref TConfigTable configTable, string rawConfig) where TConfigTable: IConfigDataTable, new()
    {
        // Same sequence as LoadDataConfig, but parses the given text instead of an asset.
        configTable = new TConfigTable();
        configTable.BeginLoadAppend();
        configTable.LoadFromString(rawConfig);
        configTable.EndLoadAppend();
    }

    /// Get game world data
    /// - The game world data file contents game world library
    public bool GetGameWorldData()
    {
        // The default file name selects the bundled resource, which is decompressed and loaded at
        // once with no cache or network use.
        if (this.gameWorldDataName == SingletonMono<RENNETRASystem>.instance.DefaultGameWorldDataFileName) {
            var textAsset = Resources.Load<TextAsset>("RENNETRA/Data/gameworld");
            this.LoadGameWorldData(Ionic.Zlib.ZlibStream.UncompressBuffer(textAsset.bytes));
            this.hasGameWorldDataDownloadingFinished = true;
            return true;
        }

        this.hasGameWorldDataDownloadingFinished = false;
        this.gameWorldDataDownloadingProgress = 0;

        // Like the data configs, the cache path keeps only the file name.
        string localRelativePath = "RENNETRA/Config/" + Path.GetFileName(this.gameWorldDataName);
        if (RENNETRAFileUtil.ExistsPersistent(localRelativePath)) {
            // A model already in memory is kept instead of re-reading the file.
            if (this.configGameWorld == null) {
                // Load from cache
                Debug.Log("Get Game World Data from cache " + Application.persistentDataPath + "/" + localRelativePath);
                this.LoadGameWorldData(RENNETRAFileUtil.ReadPersistent(localRelativePath));
            }
            this.hasGameWorldDataDownloadingFinished = true;

        }
        else {
            // Download
            SingletonMono<BCDXHTTPClient>.instance.GetBytesWithProgress(this.configBaseURL + this.gameWorldDataName,
                this.OnGameWorldDataDownloadingProgress, this.OnGameWorldDataDownloadingFinished
            );
            // False tells the caller the data arrives later; it should poll
            // hasGameWorldDataDownloadingFinished and gameWorldDataDownloadingProgress.
            return false;
        }

        return true;
    }

    /// On game world data progress downloading
    void OnGameWorldDataDownloadingProgress(float progress)
    {
        this.gameWorldDataDownloadingProgress = progress;
    }

    /// Download Game World Data finished
    void OnGameWorldDataDownloadingFinished(int errorCode, byte[] data)
    {
        Debug.Log("Get Game World Data from download");

        // The retry dialog calls GetGameWorldData again, which restarts the whole download.
        if (errorCode == BCDXHTTPErrorCodes.NOT_CONNECT) {
            this.RetryGetGameWorldData();
            return;
        }

        // The payload is decompressed before caching, so the cached file holds plain protobuf
        // bytes that GetGameWorldData loads without decompressing. With null data, the
        // MemoryStream constructor in LoadGameWorldData throws and the failure path runs.
        if (data != null) {
            // Decompress
            data = Ionic.Zlib.ZlibStream.UncompressBuffer(data);

            // Save to File
            RENNETRAFileUtil.WritePersistent(data, "RENNETRA/Config/" + Path.GetFileName(this.gameWorldDataName));
        }

        // Load game world data
        this.LoadGameWorldData(data);

        // Done
        this.hasGameWorldDataDownloadingFinished = true;
    }

    /// Retry downloading game world data
    void RetryGetGameWorldData()
    {
        BCDXGUIMessageDialog.ShowInLoading(()=>{
            this.GetGameWorldData();
        }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.CANNOT_CONNECT_API_SERVER));
    }

    /// Load Game World data from downloaded bytes content
    void LoadGameWorldData(byte[] data)
    {
        try {
            var ms = new MemoryStream(data);
            // If the result is not a LanveNorClient, the as-cast yields null, configGameWorld is
            // set to null and no exception is raised.
            this.configGameWorld = SingletonMono<RENNETRASystem>.instance.ProtobufDataSerializer.Deserialize(
                ms, null, typeof(RENNETRA.LanveNorClient)) as RENNETRA.LanveNorClient;
        }
        catch (Exception e) {
            // Any exception wipes the cached configs and exits the app after a dialog.
            Debug.LogError("Load Data Config: " + e.Message);
            this.OnDataConfigFailure();
        }
    }

    /// Class to hold data config item
    class DataConfigItem
    {
        /// Name
        public String name;

        /// Original URL
        public string relativeURL;

        /// Relative path specific local storage
        public string relativePath;

        /// Content
        public string content;
    }

}
