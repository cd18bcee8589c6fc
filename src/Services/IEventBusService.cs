/*
 * An internal class with an empty constructor and no state or behaviour.
 */
using MelmeZo.Events;
using Microsoft.Extensions.DependencyInjection;

namespace MelmeZo.Services
{
    class IEventBusService
    {
        public IEventBusService()
        {
            
        }
    }
}
