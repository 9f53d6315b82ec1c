// Part of the stand-in for the story server (the app's web API), bound to loopback.
using Microsoft.AspNetCore.Builder;

var app = WebApplication.CreateBuilder(args).Build();
app.Run();
