using System.Threading.Tasks;

namespace Components.DataCenter {
    /// <summary>
    /// The signed-in user's data as the parts ask for it: the user's token, given by the sign-in.
    /// </summary>
    public partial class DataBaseUpdater {
        private readonly Task<string> token;

        public DataBaseUpdater(Task<string> token) {
            this.token = token;
        }

        /// <summary>
        /// Completes with the token once the sign-in has it; faults if the sign-in failed.
        /// </summary>
        public Task<string> GetUserTokenAsync() => token;
    }
}
