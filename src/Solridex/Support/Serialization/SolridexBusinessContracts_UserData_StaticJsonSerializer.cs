/*
 * Converts Solridex.Business.Contracts.UserData to and from JSON on top of the Umbrella
 * StaticJsonSerializerBase. When reading, the base hands each property name to ReadProperty.
 * ReadProperty looks the name up, without regard to case, in a table of names to indices and calls
 * one small reader per field. Each reader takes the first non-whitespace character, parses the
 * value, stores it on the entity and hands the character read past the value back out as overChar.
 * Nested objects go to the shared Instance of other serializers; arrays are walked here and their
 * elements go through those serializers or ReadString. When writing, SerializeCore emits one JSON
 * object in a fixed order: it leaves out null references and empty nullable numbers but writes
 * booleans, counters, createDate and modifyDate for every non-null entity.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    /// <summary>
    /// One serializer per contract type; the shared object comes from Instance, and nested contract
    /// types are delegated to their own serializers in the same style.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_UserData_StaticJsonSerializer
        : StaticJsonSerializerBase<global::Solridex.Business.Contracts.UserData>
    {
        /// <summary>
        /// Holds the serializer that Instance returns; it stays null until Instance is first read
        /// and is never reset afterwards.
        /// </summary>
        private static IStaticSerializer<global::Solridex.Business.Contracts.UserData> _instance;

        /// <summary>
        /// Maps every accepted JSON property name to a case index in ReadProperty. The comparer is
        /// OrdinalIgnoreCase, so the upper-case keys match the mixed-case names SerializeCore
        /// writes; for example "backgroundColour" finds BACKGROUNDCOLOUR and yields 4. The initial
        /// capacity of 54 equals the entry count, indices 0 to 53. Each index must match its switch
        /// case, so adding a field needs a key here, a case there, a reader method and a write
        /// block in SerializeCore.
        /// </summary>
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(54, global::System.StringComparer.OrdinalIgnoreCase)
        {
            { "USERNAME", 0 },
            { "NAME", 1 },
            { "FULLNAME", 2 },
            { "ID", 3 },
            { "BACKGROUNDCOLOUR", 4 },
            { "DESCRIPTION", 5 },
            { "STATUS", 6 },
            { "AVATAR", 7 },
            { "AVATARURL", 8 },
            { "CAPTION", 9 },
            { "PROMOTED", 10 },
            { "ISINTERNAL", 11 },
            { "BACKGROUNDURL", 12 },
            { "FOLLOWER", 13 },
            { "FOLLOWING", 14 },
            { "GENDER", 15 },
            { "LANGUAGE", 16 },
            { "LOCALE", 17 },
            { "CREATEDATE", 18 },
            { "MODIFYDATE", 19 },
            { "LOCATION", 20 },
            { "VERIFIED", 21 },
            { "AMBASSADOR", 22 },
            { "FACEBOOK", 23 },
            { "TWITTER", 24 },
            { "WEBSITE", 25 },
            { "LULU", 26 },
            { "SMASHWORDS", 27 },
            { "BUBOK", 28 },
            { "VOTESRECEIVED", 29 },
            { "NUMWORKS", 30 },
            { "NUMSTORIESPUBLISHED", 31 },
            { "NUMFOLLOWING", 32 },
            { "NUMFOLLOWERS", 33 },
            { "NUMMESSAGES", 34 },
            { "NUMLISTS", 35 },
            { "VERIFIED_EMAIL", 36 },
            { "PREFERRED_CATEGORIES", 37 },
            { "ALLOWCRAWLER", 38 },
            { "DEEPLINK", 39 },
            { "BIRTHDATE", 40 },
            { "INBOX", 41 },
            { "NOTIFICATIONS", 42 },
            { "CONNECTEDSERVICES", 43 },
            { "EMAIL", 44 },
            { "HAS_PASSWORD", 45 },
            { "RECOMMENDEDTAGS", 46 },
            { "COUNTRY", 47 },
            { "MESSAGE", 48 },
            { "CODE", 49 },
            { "ERROR_TYPE", 50 },
            { "ERROR_CODE", 51 },
            { "ERROR", 52 },
            { "RESULT", 53 }
        };

        /// <summary>
        /// Passes false to the base constructor. The constructor is public, so separate instances
        /// can be created, but Instance hands out one shared object.
        /// </summary>
        public SolridexBusinessContracts_UserData_StaticJsonSerializer()
            : base(false)
        {
        }

        /// <summary>
        /// Gives every caller the same serializer object once it exists, the way this class itself
        /// uses the Instance properties of the nested serializers.
        /// </summary>
        public static IStaticSerializer<global::Solridex.Business.Contracts.UserData> Instance
        {
            get
            {
                // The ?? assignment builds the serializer only while _instance is null, stores it
                // and returns it; every later read returns the stored object.
                return _instance ?? (_instance = new SolridexBusinessContracts_UserData_StaticJsonSerializer());
            }
        }

        //
        // Defines the implementation of an object that defines a strongly typed
        // serialization behavior for an object of type Solridex.Business.Contracts.UserData.
        // 
        protected override void ReadProperty(global::Solridex.Business.Contracts.UserData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            // A name not in the map yields -1, which no case matches, so it falls to the default
            // branch; "UserName" and "username" both resolve to 0 because lookup ignores case.
            var propId = _propertyMap.GetValueOrDefault(propertyName, -1);
            // Each branch calls exactly one method that assigns overChar, so the out parameter is
            // set on every path and the base receives the character to continue from after the
            // value.
            switch (propId)
            {
                case 0: // username
                    ReadUsernameValue(entity, reader, out overChar);
                    break;
                case 1: // name
                    ReadNameValue(entity, reader, out overChar);
                    break;
                case 2: // fullname
                    ReadFullNameValue(entity, reader, out overChar);
                    break;
                case 3: // id
                    ReadIdValue(entity, reader, out overChar);
                    break;
                case 4: // backgroundColour
                    ReadBackgroundColourValue(entity, reader, out overChar);
                    break;
                case 5: // description
                    ReadDescriptionValue(entity, reader, out overChar);
                    break;
                case 6: // status
                    ReadStatusValue(entity, reader, out overChar);
                    break;
                case 7: // avatar
                    ReadAvatarValue(entity, reader, out overChar);
                    break;
                case 8: // avatarUrl
                    ReadAvatarUrlValue(entity, reader, out overChar);
                    break;
                case 9: // caption
                    ReadCaptionValue(entity, reader, out overChar);
                    break;
                // The wire names here and in several cases below differ from the C# properties:
                // promoted fills IsPromoted, isInternal fills IsPrivate, follower and following
                // fill IsFollower and IsFollowing. Match on the map key, not on the property name.
                case 10: // promoted
                    ReadIsPromotedValue(entity, reader, out overChar);
                    break;
                case 11: // isInternal
                    ReadIsPrivateValue(entity, reader, out overChar);
                    break;
                case 12: // backgroundUrl
                    ReadBackgroundUrlValue(entity, reader, out overChar);
                    break;
                case 13: // follower
                    ReadIsFollowerValue(entity, reader, out overChar);
                    break;
                case 14: // following
                    ReadIsFollowingValue(entity, reader, out overChar);
                    break;
                case 15: // gender
                    ReadGenderValue(entity, reader, out overChar);
                    break;
                case 16: // language
                    ReadLanguageValue(entity, reader, out overChar);
                    break;
                case 17: // locale
                    ReadLocaleValue(entity, reader, out overChar);
                    break;
                case 18: // createDate
                    ReadCreateDateValue(entity, reader, out overChar);
                    break;
                case 19: // modifyDate
                    ReadModifyDateValue(entity, reader, out overChar);
                    break;
                case 20: // location
                    ReadLocationValue(entity, reader, out overChar);
                    break;
                case 21: // verified
                    ReadVerifiedValue(entity, reader, out overChar);
                    break;
                case 22: // ambassador
                    ReadAmbassadorValue(entity, reader, out overChar);
                    break;
                case 23: // facebook
                    ReadFacebookValue(entity, reader, out overChar);
                    break;
                case 24: // twitter
                    ReadTwitterValue(entity, reader, out overChar);
                    break;
                case 25: // website
                    ReadWebsiteValue(entity, reader, out overChar);
                    break;
                case 26: // lulu
                    ReadLuluValue(entity, reader, out overChar);
                    break;
                case 27: // smashwords
                    ReadSmashwordsValue(entity, reader, out overChar);
                    break;
                case 28: // bubok
                    ReadBubokValue(entity, reader, out overChar);
                    break;
                case 29: // votesReceived
                    ReadVotesReceivedValue(entity, reader, out overChar);
                    break;
                case 30: // numWorks
                    ReadNumWorksValue(entity, reader, out overChar);
                    break;
                case 31: // numStoriesPublished
                    ReadNumStoriesPublishedValue(entity, reader, out overChar);
                    break;
                case 32: // numFollowing
                    ReadNumFollowingValue(entity, reader, out overChar);
                    break;
                case 33: // numFollowers
                    ReadNumFollowersValue(entity, reader, out overChar);
                    break;
                case 34: // numMessages
                    ReadNumMessagesValue(entity, reader, out overChar);
                    break;
                case 35: // numLists
                    ReadNumListsValue(entity, reader, out overChar);
                    break;
                case 36: // verified_email
                    ReadVerifiedEmailValue(entity, reader, out overChar);
                    break;
                case 37: // preferred_categories
                    ReadPreferredCategoriesValue(entity, reader, out overChar);
                    break;
                case 38: // allowCrawler
                    ReadAllowCrawlerValue(entity, reader, out overChar);
                    break;
                case 39: // deeplink
                    ReadDeeplinkValue(entity, reader, out overChar);
                    break;
                case 40: // birthdate
                    ReadBirthdateValue(entity, reader, out overChar);
                    break;
                case 41: // inbox
                    ReadInboxValue(entity, reader, out overChar);
                    break;
                case 42: // notifications
                    ReadNotificationsValue(entity, reader, out overChar);
                    break;
                case 43: // connectedServices
                    ReadConnectedServicesValue(entity, reader, out overChar);
                    break;
                case 44: // email
                    ReadEmailValue(entity, reader, out overChar);
                    break;
                case 45: // has_password
                    ReadHasPasswordValue(entity, reader, out overChar);
                    break;
                case 46: // recommendedTags
                    ReadRecommendedTagsValue(entity, reader, out overChar);
                    break;
                case 47: // country
                    ReadCountryValue(entity, reader, out overChar);
                    break;
                // The "message" key fills ResponseMessage through a custom serializer instead of
                // being read as a plain string.
                case 48: // message
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;
                case 49: // code
                    ReadCodeValue(entity, reader, out overChar);
                    break;
                case 50: // error_type
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;
                case 51: // error_code
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;
                case 52: // error
                    ReadErrorValue(entity, reader, out overChar);
                    break;
                case 53: // result
                    ReadResultValue(entity, reader, out overChar);
                    break;
                // Skipping still sets overChar, so the base carries on with the next property just
                // as it does after a known one.
                default:
                    // Ignore any properties that do not match the serializer
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        /// <summary>
        /// Pattern shared by the string readers: ReadNonWhiteSpaceChar supplies the first character
        /// of the value, ReadString parses from that character, and any character it had to read
        /// beyond the value comes back in overChar so the caller does not lose it.
        /// </summary>
        void ReadUsernameValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Username = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadNameValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Name = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadFullNameValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.FullName = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadIdValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadBackgroundColourValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.BackgroundColour = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadDescriptionValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // Description is read through
            // SolridexBusinessContracts_HtmlDecodeSerizaliser_CustomSerializer instead of
            // ReadString, and SerializeCore writes it through the same serializer, so a change to
            // one direction must be matched in the other.
            entity.Description = global::Solridex.Support.Serialization.SolridexBusinessContracts_HtmlDecodeSerizaliser_CustomSerializer.Instance
                .Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadStatusValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Status = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadAvatarValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Avatar = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadAvatarUrlValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.AvatarUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadCaptionValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Caption = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadIsPromotedValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // ReadBoolean parses the literal that starts at the given character. The same helper
            // fills every bool field: IsPromoted, IsPrivate, IsFollower, IsFollowing, Verified,
            // Ambassador, AllowCrawler and HasPassword.
            entity.IsPromoted = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadIsPrivateValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // Fed by the key isInternal; SerializeCore writes the key as "isinternal", which the
            // map accepts because it ignores case.
            entity.IsPrivate = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadBackgroundUrlValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.BackgroundUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadIsFollowerValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.IsFollower = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadIsFollowingValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.IsFollowing = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadGenderValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Gender = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadLanguageValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Language = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadLocaleValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Locale = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadCreateDateValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // The text is read first and parsed next. Unlike Birthdate there is no guard, so an
            // empty or malformed string makes DateTime.Parse throw FormatException, and a null
            // string makes it throw ArgumentNullException.
            var value = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            // InvariantCulture matches SerializeCore, which writes this field with
            // ToString(InvariantCulture). For 7 March 2021 at 14:05:09 that gives "03/07/2021
            // 14:05:09", which parses back to the same second. Fractions of a second are not part
            // of that text, so they do not come back.
            entity.CreateDate = global::System.DateTime.Parse(value, global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.None);
        }

        void ReadModifyDateValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            var value = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            // modifyDate follows the same rules as createDate: no guard against blank text, and
            // the invariant-culture format that SerializeCore writes.
            entity.ModifyDate = global::System.DateTime.Parse(value, global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.None);
        }

        void ReadLocationValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Location = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadVerifiedValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Verified = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadAmbassadorValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Ambassador = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadFacebookValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Facebook = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadTwitterValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Twitter = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadWebsiteValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Website = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadLuluValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Lulu = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadSmashwordsValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Smashwords = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadBubokValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Bubok = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadVotesReceivedValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // Counters are read with ReadInteger and cast explicitly to int; SerializeCore casts
            // them to long when writing, so the two directions use different numeric types for the
            // same field.
            entity.VotesReceived = (int)reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadNumWorksValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.NumWorks = (int)reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadNumStoriesPublishedValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.NumStoriesPublished = (int)reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadNumFollowingValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.NumFollowing = (int)reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadNumFollowersValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.NumFollowers = (int)reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadNumMessagesValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.NumMessages = (int)reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadNumListsValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.NumLists = (int)reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadVerifiedEmailValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // verified_email is stored through ReadString in a string property, not through
            // ReadBoolean like the other flags.
            entity.VerifiedEmail = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadPreferredCategoriesValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // OpenCollection looks at the first non-whitespace character and reports whether an
            // array follows or a single value stands in its place.
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            // Only SingleItem and Collection are handled here. Any other result leaves
            // PreferredCategories with the value it already had, and overChar keeps whatever
            // OpenCollection reported.
            switch (collectionType)
            {
                // In this branch the start of the lone value is already in overChar, and .Value
                // relies on OpenCollection having set it; if overChar were null, .Value would
                // throw InvalidOperationException.
                case JsonReaderExtension.CollectionType.SingleItem: // A single value is read as a one-item array
                    var emptyArray = new List<global::Solridex.Business.Contracts.CategoryData>();

                    global::Solridex.Business.Contracts.CategoryData emptyArrayItem = null;

                    // The CategoryData serializer parses from that character and writes the next
                    // unconsumed character back into overChar, which is the value ReadProperty
                    // finally returns.
                    emptyArrayItem = global::Solridex.Support.Serialization.SolridexBusinessContracts_CategoryData_StaticJsonSerializer.Instance
                        .Deserialize(reader, overChar.Value, out overChar);
                    
                    // The one item goes into a one-element array, so callers see an array whether
                    // the JSON held an array or a bare value.
                    emptyArray.Add(emptyArrayItem);
                    
                    entity.PreferredCategories = emptyArray.ToArray();
                    
                    break;
                case JsonReaderExtension.CollectionType.Collection: // The array contains values
                    var readArray = new List<global::Solridex.Business.Contracts.CategoryData>();

                    global::Solridex.Business.Contracts.CategoryData readArrayItem = null;

                    // The loop runs only while MoveToNextCollectionItem returns true. If it
                    // returns false at once, PreferredCategories becomes a zero-length array
                    // rather than null.
                    while (reader.MoveToNextCollectionItem(ref overChar))
                    {
                        readArrayItem = global::Solridex.Support.Serialization.SolridexBusinessContracts_CategoryData_StaticJsonSerializer.Instance
                        .Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);

                        readArray.Add(readArrayItem);                    
                    }

                    // Elements are gathered in a List because the count is unknown until the array
                    // ends, then copied into the array property.
                    entity.PreferredCategories = readArray.ToArray();
                    break;
            }
        }

        void ReadAllowCrawlerValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.AllowCrawler = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadDeeplinkValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Deeplink = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadBirthdateValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            var value = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            // Null, empty or whitespace-only text skips parsing, so a blank birthdate leaves
            // Birthdate with the value it already had instead of throwing as the createDate and
            // modifyDate readers would.
            if (!string.IsNullOrWhiteSpace(value))
            {
                // Parsed as DateTimeOffset, so the offset written by SerializeCore comes back:
                // "03/07/2021 14:05:09 +02:00" yields 14:05:09 at offset +02:00.
                entity.Birthdate = global::System.DateTimeOffset.Parse(value, global::System.Globalization.CultureInfo.InvariantCulture, global::System.Globalization.DateTimeStyles.None);
            }
        }

        void ReadInboxValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // The whole nested object goes to the InboxData serializer's Instance, which starts
            // from the given character and reports the character after the object in overChar.
            entity.Inbox = global::Solridex.Support.Serialization.SolridexBusinessContracts_InboxData_StaticJsonSerializer.Instance
                .Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadNotificationsValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // Notifications are delegated in the same way to the NotificationsData serializer.
            entity.Notifications = global::Solridex.Support.Serialization.SolridexBusinessContracts_NotificationsData_StaticJsonSerializer.Instance
                .Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadConnectedServicesValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // ConnectedServices are delegated in the same way to the ConnectedServicesData
            // serializer.
            entity.ConnectedServices = global::Solridex.Support.Serialization.SolridexBusinessContracts_ConnectedServicesData_StaticJsonSerializer.Instance
                .Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadEmailValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Email = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadHasPasswordValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.HasPassword = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadRecommendedTagsValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // Same structure as PreferredCategories, but each element is a string read with
            // ReadString instead of a CategoryData from another serializer.
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            switch (collectionType)
            {
                case JsonReaderExtension.CollectionType.SingleItem: // A single value is read as a one-item array
                    var emptyArray = new List<string>();

                    string emptyArrayItem = null;

                    // A bare string stands in for a one-element list, so "recommendedTags":
                    // "fantasy" ends up as an array holding only "fantasy".
                    emptyArrayItem = reader.ReadString(overChar.Value, out overChar);
                    
                    emptyArray.Add(emptyArrayItem);
                    
                    entity.RecommendedTags = emptyArray.ToArray();
                    
                    break;
                case JsonReaderExtension.CollectionType.Collection: // The array contains values
                    var readArray = new List<string>();

                    string readArrayItem = null;

                    // An empty JSON array leaves RecommendedTags as a zero-length array; the
                    // leftover-character rule matches the category loop above.
                    while (reader.MoveToNextCollectionItem(ref overChar))
                    {
                        readArrayItem = reader.ReadString(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);

                        readArray.Add(readArrayItem);                    
                    }

                    entity.RecommendedTags = readArray.ToArray();
                    break;
            }
        }

        void ReadCountryValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.Country = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadResponseMessageValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // ResponseMessage comes from a custom serializer under the key "message";
            // SerializeCore writes it back through the same serializer.
            entity.ResponseMessage = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance
                .Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadCodeValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // The nullable read and the int? cast let Code hold no value; SerializeCore writes
            // code only when it has one.
            entity.Code = (int?)reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadErrorTypeValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadErrorCodeValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // error_code follows the same nullable rule as code.
            entity.ErrorCode = (int?)reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadErrorValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // The error object is read by a custom serializer, which SerializeCore also uses when
            // writing.
            entity.Error = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance
                .Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        void ReadResultValue(global::Solridex.Business.Contracts.UserData entity, JsonReader reader, out char? overChar)
        {
            // result is the last entry in the map; reading it works the same as reading any other
            // plain string field.
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        //
        // Defines the method that provides the serialization behavior for a
        // strongly typed object of type Solridex.Business.Contracts.UserData.
        // 
        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.UserData entity)
        {
            // A null entity is written as the JSON literal null, and no object is opened.
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            // Disposing root at the end of the using block closes the object, so every property
            // must be written inside it. Each field is written as a name through root followed by
            // exactly one value call on writer.
            using (var root = writer.OpenObject())
            {
                // Reference-type fields appear only when non-null: a null Username produces no
                // "username" key at all, not "username":null. On reading, an absent key leaves
                // that property untouched.
                if (entity.Username != null)
                {
                    root.WritePropertyName("username");
                    writer.WriteStringValue(entity.Username);
                }

                if (entity.Name != null)
                {
                    root.WritePropertyName("name");
                    writer.WriteStringValue(entity.Name);
                }

                if (entity.FullName != null)
                {
                    root.WritePropertyName("fullname");
                    writer.WriteStringValue(entity.FullName);
                }

                if (entity.Id != null)
                {
                    root.WritePropertyName("id");
                    writer.WriteStringValue(entity.Id);
                }

                if (entity.BackgroundColour != null)
                {
                    root.WritePropertyName("backgroundColour");
                    writer.WriteStringValue(entity.BackgroundColour);
                }

                if (entity.Description != null)
                {
                    root.WritePropertyName("description");
                    // Written through the same custom serializer ReadDescriptionValue uses,
                    // keeping the two directions paired.
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_HtmlDecodeSerizaliser_CustomSerializer.Instance
                    .Serialize(writer, entity.Description);
                }

                if (entity.Status != null)
                {
                    root.WritePropertyName("status");
                    writer.WriteStringValue(entity.Status);
                }

                if (entity.Avatar != null)
                {
                    root.WritePropertyName("avatar");
                    writer.WriteStringValue(entity.Avatar);
                }

                if (entity.AvatarUrl != null)
                {
                    root.WritePropertyName("avatarUrl");
                    writer.WriteStringValue(entity.AvatarUrl);
                }

                if (entity.Caption != null)
                {
                    root.WritePropertyName("caption");
                    writer.WriteStringValue(entity.Caption);
                }

                // Booleans have no null state and are written for every entity, for example
                // "promoted":false.
                root.WritePropertyName("promoted");
                writer.Write(entity.IsPromoted);

                // Emitted as lower-case "isinternal", while the map key is ISINTERNAL; both
                // spellings reach case 11 because lookup ignores case.
                root.WritePropertyName("isinternal");
                writer.Write(entity.IsPrivate);

                if (entity.BackgroundUrl != null)
                {
                    root.WritePropertyName("backgroundUrl");
                    writer.WriteStringValue(entity.BackgroundUrl);
                }

                root.WritePropertyName("follower");
                writer.Write(entity.IsFollower);

                root.WritePropertyName("following");
                writer.Write(entity.IsFollowing);

                if (entity.Gender != null)
                {
                    root.WritePropertyName("gender");
                    writer.WriteStringValue(entity.Gender);
                }

                if (entity.Language != null)
                {
                    root.WritePropertyName("language");
                    writer.WriteStringValue(entity.Language);
                }

                if (entity.Locale != null)
                {
                    root.WritePropertyName("locale");
                    writer.WriteStringValue(entity.Locale);
                }

                // ToString on a DateTime returns a string, so this branch is taken for every
                // entity and createDate always appears.
                if (entity.CreateDate.ToString(global::System.Globalization.CultureInfo.InvariantCulture) != null)
                {
                    root.WritePropertyName("createDate");
                    // Invariant formatting gives, for example, "03/07/2021 14:05:09";
                    // ReadCreateDateValue parses it with the same culture.
                    writer.WriteStringValue(entity.CreateDate.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
                }

                if (entity.ModifyDate.ToString(global::System.Globalization.CultureInfo.InvariantCulture) != null)
                {
                    root.WritePropertyName("modifyDate");
                    // modifyDate is always written in the same invariant format as createDate.
                    writer.WriteStringValue(entity.ModifyDate.ToString(global::System.Globalization.CultureInfo.InvariantCulture));
                }

                if (entity.Location != null)
                {
                    root.WritePropertyName("location");
                    writer.WriteStringValue(entity.Location);
                }

                root.WritePropertyName("verified");
                writer.Write(entity.Verified);

                root.WritePropertyName("ambassador");
                writer.Write(entity.Ambassador);

                if (entity.Facebook != null)
                {
                    root.WritePropertyName("facebook");
                    writer.WriteStringValue(entity.Facebook);
                }

                if (entity.Twitter != null)
                {
                    root.WritePropertyName("twitter");
                    writer.WriteStringValue(entity.Twitter);
                }

                if (entity.Website != null)
                {
                    root.WritePropertyName("website");
                    writer.WriteStringValue(entity.Website);
                }

                if (entity.Lulu != null)
                {
                    root.WritePropertyName("lulu");
                    writer.WriteStringValue(entity.Lulu);
                }

                if (entity.Smashwords != null)
                {
                    root.WritePropertyName("smashwords");
                    writer.WriteStringValue(entity.Smashwords);
                }

                if (entity.Bubok != null)
                {
                    root.WritePropertyName("bubok");
                    writer.WriteStringValue(entity.Bubok);
                }

                // Counters are ints cast to long for the writer's Write overload; they are written
                // even at zero, so NumWorks of 0 appears as "numWorks":0.
                root.WritePropertyName("votesReceived");
                writer.Write((long)entity.VotesReceived);

                root.WritePropertyName("numWorks");
                writer.Write((long)entity.NumWorks);

                root.WritePropertyName("numStoriesPublished");
                writer.Write((long)entity.NumStoriesPublished);

                root.WritePropertyName("numFollowing");
                writer.Write((long)entity.NumFollowing);

                root.WritePropertyName("numFollowers");
                writer.Write((long)entity.NumFollowers);

                root.WritePropertyName("numMessages");
                writer.Write((long)entity.NumMessages);

                root.WritePropertyName("numLists");
                writer.Write((long)entity.NumLists);

                if (entity.VerifiedEmail != null)
                {
                    // verified_email is written as a string value, matching how
                    // ReadVerifiedEmailValue stores it.
                    root.WritePropertyName("verified_email");
                    writer.WriteStringValue(entity.VerifiedEmail);
                }

                // A null array leaves the key out. Otherwise the brackets and commas are written
                // by hand: the first element has no comma and each later one is preceded by ','.
                // Three categories give "[a,b,c]" and an empty array gives "[]".
                if (entity.PreferredCategories != null)
                {
                    root.WritePropertyName("preferred_categories");
                    writer.Write('[');
                    var e = entity.PreferredCategories.GetEnumerator();
                    if (e.MoveNext())
                    {
                        // Current is cast to CategoryData before it is handed to the item
                        // serializer.
                        var current = (global::Solridex.Business.Contracts.CategoryData)e.Current;
                        // A null element is written as null so the array keeps its length and
                        // positions; a non-null element is serialized as a nested object.
                        if (current == null)
                            writer.WriteNullValue();
                        else
                            global::Solridex.Support.Serialization.SolridexBusinessContracts_CategoryData_StaticJsonSerializer.Instance
                           .Serialize(writer, current);
                        while (e.MoveNext())
                        {
                            writer.Write(',');
                            current = (global::Solridex.Business.Contracts.CategoryData)e.Current;
                            if (current == null)
                                writer.WriteNullValue();
                            else
                                global::Solridex.Support.Serialization.SolridexBusinessContracts_CategoryData_StaticJsonSerializer.Instance
                               .Serialize(writer, current);
                        }
                    }

                    writer.Write(']');
                }

                // allowCrawler is written for every entity, like the other booleans.
                root.WritePropertyName("allowCrawler");
                writer.Write(entity.AllowCrawler);

                if (entity.Deeplink != null)
                {
                    root.WritePropertyName("deeplink");
                    writer.WriteStringValue(entity.Deeplink);
                }

                // Birthdate is nullable, and the key is left out when it has no value. When
                // reading, blank text likewise leaves the property unset.
                if (entity.Birthdate.HasValue)
                {
                    // Invariant formatting of a DateTimeOffset includes the offset, for example
                    // "03/07/2021 14:05:09 +02:00", which ReadBirthdateValue parses back with its
                    // offset intact.
                    var value = entity.Birthdate.Value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
                    if (value != null)
                    {
                        root.WritePropertyName("birthdate");
                        writer.WriteStringValue(value);
                    }
                }

                // Each nested object is written by the same serializer Instance that reads it, and
                // only when the reference is non-null.
                if (entity.Inbox != null)
                {
                    root.WritePropertyName("inbox");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_InboxData_StaticJsonSerializer.Instance
                    .Serialize(writer, entity.Inbox);
                }

                if (entity.Notifications != null)
                {
                    root.WritePropertyName("notifications");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_NotificationsData_StaticJsonSerializer.Instance
                    .Serialize(writer, entity.Notifications);
                }

                if (entity.ConnectedServices != null)
                {
                    root.WritePropertyName("connectedServices");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_ConnectedServicesData_StaticJsonSerializer.Instance
                    .Serialize(writer, entity.ConnectedServices);
                }

                if (entity.Email != null)
                {
                    root.WritePropertyName("email");
                    writer.WriteStringValue(entity.Email);
                }

                // has_password is always written, so every serialized object says whether the user
                // has a password.
                root.WritePropertyName("has_password");
                writer.Write(entity.HasPassword);

                // Same manual bracket-and-comma scheme as preferred_categories, but each element
                // is written as a string value.
                if (entity.RecommendedTags != null)
                {
                    root.WritePropertyName("recommendedTags");
                    writer.Write('[');
                    var e = entity.RecommendedTags.GetEnumerator();
                    if (e.MoveNext())
                    {
                        // Current is cast to string for WriteStringValue.
                        writer.WriteStringValue((string)e.Current);
                        while (e.MoveNext())
                        {
                            writer.Write(',');
                            writer.WriteStringValue((string)e.Current);
                        }
                    }

                    writer.Write(']');
                }

                if (entity.Country != null)
                {
                    root.WritePropertyName("country");
                    writer.WriteStringValue(entity.Country);
                }

                // ResponseMessage goes out under the key "message", the name the map sends back to
                // ReadResponseMessageValue.
                if (entity.ResponseMessage != null)
                {
                    root.WritePropertyName("message");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance
                    .Serialize(writer, entity.ResponseMessage);
                }

                // This guard matters for more than output: converting a null int? to long throws
                // InvalidOperationException, so the cast below runs only when Code has a value.
                if (entity.Code != null)
                {
                    root.WritePropertyName("code");
                    writer.Write((long)entity.Code);
                }

                if (entity.ErrorType != null)
                {
                    root.WritePropertyName("error_type");
                    writer.WriteStringValue(entity.ErrorType);
                }

                // The same guard protects the long conversion of ErrorCode.
                if (entity.ErrorCode != null)
                {
                    root.WritePropertyName("error_code");
                    writer.Write((long)entity.ErrorCode);
                }

                // The error object is written through the custom serializer that ReadErrorValue
                // also uses.
                if (entity.Error != null)
                {
                    root.WritePropertyName("error");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance
                    .Serialize(writer, entity.Error);
                }

                // result is written last, only when it is non-null; the object is closed once the
                // using block ends just below.
                if (entity.Result != null)
                {
                    root.WritePropertyName("result");
                    writer.WriteStringValue(entity.Result);
                }
            }
            
        }
    }
}
