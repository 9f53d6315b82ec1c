/*
 * Adds a pin-to-Start user command to a dynamic-properties view model builder. Every overload ends
 * in the observable one, turning fixed tile types and ids into single-value Observable.Return
 * sources. The command's CanExecute comes from CanPin, which asks the owner's ITileService whether
 * the current type and id can be pinned. Executing the command calls PinTile on the same service,
 * with the tile type converted to its ToString name.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace velneNex.Umbrella.Utilities.Tiles
{
    public static class DynamicPropertiesBuilderExtensions
    {
        public static IDynamicPropertiesViewModelBuilder AttachPinToStartCommand<TTile>( this IDynamicPropertiesViewModelBuilder builder, string commandName, IObservable<TTile> tileType, IObservable<string> tileId )
            where TTile : struct
        {
            builder.AttachUserCommand( commandName, cb =>
            {
                // The captured parameters are replaced by their ReplayOneRefCount wrappers, so
                // CanPin and the execute handler below both use the wrapped streams.
                tileType = tileType.ReplayOneRefCount( Schedulers.Default );
                tileId = tileId.ReplayOneRefCount( Schedulers.Default );

                return
                    cb.CanExecute( CanPin( builder.ParentBuilder.Owner, tileType, tileId ) )
                        .Execute( _ => ExecutePinToStart( builder.ParentBuilder.Owner, tileType.AsAsyncValue(), tileId.AsAsyncValue() ) );
            } );
            return builder;
        }

        public static IDynamicPropertiesViewModelBuilder AttachPinToStartCommand<TTile>( this IDynamicPropertiesViewModelBuilder builder, string commandName, TTile tileType, IObservable<string> tileId )
            where TTile : struct
        {
            var tileTypeAsObservable = Observable.Return( tileType, Schedulers.Default );
            return AttachPinToStartCommand( builder, commandName, tileTypeAsObservable, tileId );
        }

        public static IDynamicPropertiesViewModelBuilder AttachPinToStartCommand<TTile>( this IDynamicPropertiesViewModelBuilder builder, string commandName, TTile tileType, string tileId )
            where TTile : struct
        {
            var tileTypeAsObservable = Observable.Return( tileType, Schedulers.Default );
            var tileIdAsObservable = Observable.Return( tileId, Schedulers.Default );
            return AttachPinToStartCommand( builder, commandName, tileTypeAsObservable, tileIdAsObservable );
        }

        private static IObservable<bool> CanPin<TTile>( ViewModelBase viewModel, IObservable<TTile> tileType, IObservable<string> tileId )
            where TTile : struct
        {
            var tileService = viewModel.ServiceLocator.GetInstance<ITileService>();
            return
                Observable.Merge( tileType
                    .CombineLatest( tileId, ( type, id ) => tileService.ObserveCanPin( type.ToString(), id ) ), Observable.Never<IObservable<bool>>() )
                    .SelectManyDisposePrevious( canPin => canPin )
                    .StartWith( Schedulers.Default, false );
        }

        private static IAsyncValue<Unit> ExecutePinToStart<TTile>( ViewModelBase viewModel, IAsyncValue<TTile> tileType, IAsyncValue<string> tileId )
            where TTile : struct
        {
            // A tile type such as an enum value reaches the service as its ToString name.
            // DefaultIfEmpty makes the result yield Unit.Default when PinTile produces no value.
            return viewModel.ServiceLocator.GetInstance<ITileService>().PinTile( tileType.Select( type => type.ToString() ), tileId )
                            .DefaultIfEmpty( Unit.Default )
                            .AsAsyncValue();
        }
    }
}
