{
  "name": "",
  "active": true,
  "rate": 1000,
  "per": 60,
  "quota_max": -1,
  "access_rights": {}
}
