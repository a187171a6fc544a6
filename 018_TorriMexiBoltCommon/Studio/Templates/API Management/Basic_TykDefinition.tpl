{
  "api_definition": {
    "name": "",
    "api_id": "",
    "slug": "",
    "org_id": "",
    "use_keyless": false,
    "use_basic_auth": true,
    "active": true,
    "version_data": { "not_versioned": true, "versions": { "Default": { "name": "Default" } } },
    "proxy": { "target_url": "", "listen_path": "", "strip_listen_path": true }
  }
}
