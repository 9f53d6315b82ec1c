/*
 * Builds a paged list of one user's followers. The constructor registers view activity commands, a
 * ShowProfile command for user items, and an Items list whose pages come from the inherited
 * GetPagedUsers. Page zero calls GetUsers for the first followers page. Later pages follow the
 * next link that the base class stored from the previous response. Each page's users are turned
 * into items through CreateUserItemViewModels.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using Solridex.Business.Entities;
using System;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business;
using Solridex.Business.Contracts;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Content.Profile
{
    public class FollowersViewModel : PagedUserListViewModel
    {
        /// <summary>
        /// The username is kept by the base class and read back as Username when the first page is
        /// fetched.
        /// </summary>
        public FollowersViewModel(string username) 
            : base(username, UserListType.Followers)
        {
            // The commands and paged items are registered once here, in the constructor.
            this.Build(b => b.Properties(pb =>
            {
                return pb.AttachViewActivityCommands()
                            .AttachUserCommand<UserItemViewModel>("ShowProfile", async (userItem, ct) =>
                            {
                                await this.ShowProfileFromUserItem(ct, userItem);
                            })
                          .AttachAvvmWithLinearPaging("Items", (ct, pageNumber) =>
                              GetPagedUsers(ct, pageNumber), 1, 10, apb =>
                          {
                              // With no cache, each visit loads the list again. Refreshes and
                              // recovery after a lost network connection also restart from page
                              // zero.
                              apb.NoCache()
                                  .ClearOnRemove()
                                  .RefreshTrigger(() => this.ObserveRefreshUserList())
                                  .RefreshAfterNetworkLoss();

                          });
            }));
        }

        /// <summary>
        /// This serves only page zero. The base class then stores this response's next link, so
        /// calling it resets where later pages continue.
        /// </summary>
        protected override async Task<UsersData> GetUsers(CancellationToken ct)
        {
            return await this.BusinessServices().Profile.GetFollowers(ct, Username);
        }

        /// <summary>
        /// The base class calls this for every loaded page and stores the next link only after it
        /// returns, so a throw here keeps the previous link.
        /// </summary>
        protected override async Task<UserItemViewModel[]> CreateUserItemViewModels(CancellationToken ct, UserData[] users)
        {
            return await this.CreateUserItems(ct, users);
        }
    }
}
