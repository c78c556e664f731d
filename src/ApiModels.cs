/*
 * Holds the plain data classes that JavaScriptSerializer fills from API replies and that ApiClient
 * and VpnManager use. Property names keep the reply's lower and snake case so they line up with
 * the JSON keys. ApiResponse<T> wraps every reply with a status code and a message around a typed
 * payload. The list wrappers hold collections such as nodes, plans and orders.
 */
using System.Collections.Generic;

namespace JiasuqiClient {
    public class ApiResponse<T> {
        public int code { get; set; }
        public string msg { get; set; }
        public T data { get; set; }
        /// <summary>
        /// Only code 0 counts as success, and any other value, negative included, is a failure. A
        /// reply that lacks a code leaves it at 0 and so reads as success.
        /// </summary>
        public bool IsSuccess { get { return code == 0; } }
    }

    public class LoginResult {
        public string token { get; set; }
        public User user { get; set; }
    }

    public class User {
        public long id { get; set; }
        public string username { get; set; }
    }

    public class UserWrap {
        public User user { get; set; }
    }

    public class AppUpdateInfo {
        public bool has_update { get; set; }
        public bool force_update { get; set; }
        public int latest_version_code { get; set; }
        public string latest_version_name { get; set; }
        public string title { get; set; }
        public string download_url { get; set; }
        public string update_log { get; set; }
    }
    /// <summary>
    /// VpnManager.BuildConfig turns these settings into the proxy outbound. An empty flow falls
    /// back to a default there, and a null reality block is replaced by an empty one.
    /// </summary>
    public class NodeConfig {
        public string host { get; set; }
        public int port { get; set; }
        public string uuid { get; set; }
        public string flow { get; set; }
        public RealityConfig reality { get; set; }
    }

    /// <summary>
    /// Because Node derives from NodeConfig, a listed Node can be passed straight to
    /// VpnManager.Start.
    /// </summary>
    public class Node : NodeConfig {
        public int id { get; set; }
        public string name { get; set; }
    }

    public class NodeList {
        public List<Node> nodes { get; set; }
        /// <summary>
        /// Starting with an empty list means a reply without a nodes key leaves an empty list
        /// instead of null. The other list wrappers do the same.
        /// </summary>
        public NodeList() {
            nodes = new List<Node>();
        }
    }

    /// <summary>
    /// BuildConfig gives defaults to an empty server_name or fingerprint, while public_key and
    /// short_id pass through unchanged, empty or not.
    /// </summary>
    public class RealityConfig {
        public string public_key { get; set; }
        public string server_name { get; set; }
        public string short_id { get; set; }
        public string fingerprint { get; set; }
    }
    public class Plan {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public double price { get; set; }
        public double original_price { get; set; }
        public int duration_days { get; set; }
        /// <summary>
        /// This field is a long, unlike the int fields, so values beyond the Int32 range still
        /// deserialize.
        /// </summary>
        public long traffic_limit { get; set; }
        public string traffic_type { get; set; }
        public int max_devices { get; set; }
        public int max_speed_mbps { get; set; }
        public string highlight_tag { get; set; }
        public int sort_order { get; set; }
        public int status { get; set; }
    }

    public class PlanList {
        public List<Plan> plans { get; set; }
        public PlanList() { plans = new List<Plan>(); }
    }
    public class UserPlan {
        public long id { get; set; }
        public string plan_name { get; set; }
        public string traffic_type { get; set; }
        public double traffic_total_gb { get; set; }
        public double traffic_used_gb { get; set; }
        public double traffic_remain_gb { get; set; }
        public double traffic_percent { get; set; }
        public int traffic_exhausted { get; set; }
        public int active { get; set; }
        public int expired { get; set; }
        public int remain_days { get; set; }
        /// <summary>
        /// Timestamps here and in Order are kept as the reply's strings and are not parsed into
        /// dates.
        /// </summary>
        public string expired_at { get; set; }
    }

    public class UserPlanList {
        public List<UserPlan> plans { get; set; }
        public UserPlanList() { plans = new List<UserPlan>(); }
    }
    public class Order {
        public long id { get; set; }
        public string order_no { get; set; }
        public int plan_id { get; set; }
        public string plan_name { get; set; }
        public double amount { get; set; }
        public string pay_type { get; set; }
        public string pay_channel { get; set; }
        public string trade_no { get; set; }
        public int status { get; set; }
        public string paid_at { get; set; }
        public string created_at { get; set; }
    }

    public class OrderList {
        public List<Order> orders { get; set; }
        public OrderList() { orders = new List<Order>(); }
    }

    public class OrderCreateResult {
        public string order_no { get; set; }
        public string pay_url { get; set; }
        public bool activated { get; set; }
        public double balance { get; set; }
    }
    public class ReferralInfo {
        public string referral_code { get; set; }
        public string share_url { get; set; }
        public int referred_count { get; set; }
        public double commission_balance { get; set; }
        public double total_commission { get; set; }
    }
}
