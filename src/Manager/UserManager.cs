/*
 * Loads one user row that matches a predicate supplied by the caller, through the TorvoTroEF
 * context, and fills in placeholders for missing values. Instance hands out one shared
 * UserManager, created on first use. GetByExpression opens its own context for each call. It
 * projects matching rows into an anonymous shape, copies that shape into a new user and returns
 * null if anything throws.
 */
using TorvoTro.Models;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace TorvoTro.Manager
{
    public class UserManager : user
    {
        TorvoTroEF db = new TorvoTroEF();

        /// <summary>
        /// public get with static instance.
        /// </summary>
        private static UserManager _instance;
        /// <summary>
        /// The first read creates the UserManager, and later reads return that same object.
        /// </summary>
        public static UserManager Instance
        {
            get
            {
                object _object = new object();

                lock (_object)
                {
                    if (_instance == null) _instance = new UserManager();

                    return _instance;
                }
            }
        }

        /// <summary>
        /// Returns a user built from the rows that match myWhere. If several rows match, the last
        /// listed row's values win. If none match, it returns a user with default fields. It
        /// returns null only when an exception occurs.
        /// </summary>
        public user GetByExpression(Expression<Func<user, bool>> myWhere)
        {
            try
            {
                // This local db hides the class-level db field inside the block and is disposed
                // when the block ends.
                using (var db = new TorvoTroEF())
                {
                    // Null or empty strings become "-" and other strings are trimmed. Null dates
                    // become the fixed year-1001 DateTime, null flags become false, and null
                    // numbers become 0. For example, username " bob " with a null created_at
                    // yields "bob" and the year-1001 date.
                    var user_list = db.user.Where(myWhere).Select(user => new
                    {
                        id = user.id,
                        username = string.IsNullOrEmpty(user.username) ? "-" : user.username.Trim(),
                        email = string.IsNullOrEmpty(user.email) ? "-" : user.email.Trim(),
                        sexe = string.IsNullOrEmpty(user.sexe) ? "-" : user.sexe.Trim(),
                        password = string.IsNullOrEmpty(user.password) ? "-" : user.password.Trim(),
                        tel = string.IsNullOrEmpty(user.tel) ? "-" : user.tel.Trim(),
                        created_at = user.created_at == null ? new DateTime(1001, 1, 1) : user.created_at,
                        updated_at = user.updated_at == null ? new DateTime(1001, 1, 1) : user.updated_at,
                        social_token = string.IsNullOrEmpty(user.social_token) ? "-" : user.social_token.Trim(),
                        latitude = string.IsNullOrEmpty(user.latitude) ? "-" : user.latitude.Trim(),
                        longitude = string.IsNullOrEmpty(user.longitude) ? "-" : user.longitude.Trim(),
                        is_active = user.is_active == null ? false : user.is_active,
                        is_verified = user.is_verified == null ? false : user.is_verified,
                        is_vip = user.is_vip == null ? false : user.is_vip,
                        receives_newsletter = user.receives_newsletter == null ? false : user.receives_newsletter,
                        receives_notifications = user.receives_notifications == null ? false : user.receives_notifications,
                        uuid = string.IsNullOrEmpty(user.uuid) ? "-" : user.uuid.Trim(),
                        api_token = string.IsNullOrEmpty(user.api_token) ? "-" : user.api_token.Trim(),
                        compteur = user.compteur == null ? 0 : user.compteur,
                        send_at = user.send_at == null ? new DateTime(1001, 1, 1) : user.send_at,
                        image = string.IsNullOrEmpty(user.image) ? "-" : user.image.Trim(),
                        type = string.IsNullOrEmpty(user.type) ? "-" : user.type.Trim(),
                        facebook_id = user.facebook_id == null ? 0 : user.facebook_id,
                        main_address_id = user.main_address_id == null ? 0 : user.main_address_id,
                        name = string.IsNullOrEmpty(user.name) ? "-" : user.name.Trim(),
                        lastname = string.IsNullOrEmpty(user.lastname) ? "-" : user.lastname.Trim()
                    }).ToList();
                    // Created before the loop, so an empty result still returns a non-null user
                    // rather than null.
                    user MyUser = new user();
                    // Every pass overwrites all copied fields. With matches A then B, only B's
                    // values remain in MyUser.
                    foreach (var k in user_list)
                    {
                        MyUser.id = k.id;
                        MyUser.username = k.username;
                        MyUser.email = k.email;
                        MyUser.sexe = k.sexe;
                        MyUser.tel = k.tel;
                        MyUser.password = k.password;
                        MyUser.created_at = k.created_at;
                        MyUser.updated_at = k.updated_at;
                        // The projection has already trimmed the value, so this Trim leaves it
                        // unchanged.
                        MyUser.social_token = k.social_token.Trim();
                        MyUser.latitude = k.latitude;
                        MyUser.longitude = k.longitude;
                        MyUser.is_active = k.is_active;
                        MyUser.is_verified = k.is_verified;
                        MyUser.is_vip = k.is_vip;
                        MyUser.receives_newsletter = k.receives_newsletter;
                        MyUser.receives_notifications = k.receives_notifications;
                        MyUser.uuid = k.uuid;
                        MyUser.api_token = k.api_token;
                        MyUser.compteur = k.compteur;
                        MyUser.send_at = k.send_at;
                        MyUser.image = k.image;
                        MyUser.type = k.type;
                        MyUser.facebook_id = k.facebook_id;
                        MyUser.main_address_id = k.main_address_id;
                        MyUser.name = k.name;
                        MyUser.lastname = k.lastname;
                    }
                    // The entity is built by hand and is not attached to the disposed context.
                    return MyUser;
                }
            }
            catch
            {
                // Any failure, whether in the query, the translation of the predicate or the
                // copying, is swallowed. Callers see null and get no exception details.
                return null;

            }
        }
    }
}
