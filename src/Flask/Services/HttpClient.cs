/*
 * Hands out a new HttpClient on each call, and all of them share one static CookieContainer, so
 * cookies received through any client are sent by every client made here.
 */
using System.Net;
using System.Net.Http;

namespace MelmeZo.Flask.Services
{
    public static class HttpClient
    {
        static CookieContainer cookieContainer;

        static HttpClient() {
            cookieContainer = new CookieContainer();
        }

        public static System.Net.Http.HttpClient GetHttpClient() {
            CustomHttpClientHandler httpClientHandler = new() {
                CookieContainer = cookieContainer
            };

            return new System.Net.Http.HttpClient(httpClientHandler);
        }

        public static CookieContainer GetCookieContainer() => cookieContainer;
    }
}
